/*
 * Marks a legal entity as an insurer. Only whether the type is selected is saved, through an empty
 * SeguradoraDto or a SeguradoraDtoNull.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class SeguradoraViewModel : TipoCadastro<SeguradoraDto, SeguradoraDtoNull>
    {
        public SeguradoraViewModel(SeguradoraDto dto)
            : base(dto)
        {
        }        

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto == null) return;
            // The new SeguradoraDto has no fields copied from this view model; only its presence
            // versus the null DTO records the choice.
            pessoaDto.Juridica.Seguradora = Selecionado ? new SeguradoraDto() : new SeguradoraDtoNull();
        }
    }
}
