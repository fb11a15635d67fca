/*
 * Edits the carrier of a phone record, reading Operadora from the TelefoneDto on projection and
 * writing it back before the base update.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.FixosMoveis
{
    using System.Linq.Expressions;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using Infraestrutura.ViewModels;

    public class MovelViewModel : ViewModelDtoBase<TelefoneDto>
    {
        public MovelViewModel(TelefoneDto dto) : base(dto)
        {
        }

        public string Operadora
        {
            get { return GetProperty(() => Operadora); }
            set { SetProperty(() => Operadora, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Operadora = Dto.Operadora;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type leaves everything untouched, including the base update; past
            // this guard the as cast is never null.
            if (!(dto is TelefoneDto))
                return;

            var telefoneDto = dto as TelefoneDto;
            telefoneDto.Operadora = Operadora;

            base.AtualizarDto(ref telefoneDto);
        }
    }
}
