/*
 * Edits the extension field of a phone record, copying Ramal from the TelefoneDto on projection
 * and writing it back on update before the base update runs.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.FixosMoveis
{
    using System.Linq.Expressions;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using Infraestrutura.ViewModels;

    public class FixoViewModel : ViewModelDtoBase<TelefoneDto>
    {
        public FixoViewModel(TelefoneDto dto) : base(dto)
        {
        }

        public string Ramal
        {
            get { return GetProperty(() => Ramal); }
            set { SetProperty(() => Ramal, value); }
        }

        /// <summary>
        /// Sealed, so subclasses cannot replace this projection.
        /// </summary>
        public sealed override void ProjectedAsViewModel()
        {
            Ramal = Dto.Ramal;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Arguments that are not a TelefoneDto are ignored, base update included; past this
            // check the cast cannot yield null.
            if (!(dto is TelefoneDto))
                return;

            var telefoneDto = dto as TelefoneDto;
            telefoneDto.Ramal = Ramal;

            base.AtualizarDto(ref telefoneDto);
        }
    }
}
