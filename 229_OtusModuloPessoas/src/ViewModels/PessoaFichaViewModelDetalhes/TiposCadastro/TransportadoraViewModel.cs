/*
 * Handles the carrier role, which has no fields of its own. AtualizarDto writes an empty
 * TransportadoraDto when the role is selected and a TransportadoraDtoNull when it is not.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro
{
    public class TransportadoraViewModel : TipoCadastro<TransportadoraDto, TransportadoraDtoNull>
    {
        public TransportadoraViewModel(TransportadoraDto dto) : base(dto)
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto == null) return;

            pessoaDto.Transportadora = Selecionado ? new TransportadoraDto() : (TransportadoraDto)new TransportadoraDtoNull();

            base.AtualizarDto(ref pessoaDto);
        }
    }
}
