/*
 * Interstate variant of the Simples Nacional substitution percentage view model. It adds
 * PercentualFundoCombatePobreza, loads it from Dto before the inherited projection, and writes it
 * back in AtualizarDto before delegating, so the field travels with the rest of the chain in both
 * directions.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualSubstituicaoTributariaSimplesNacionalInterestadualViewModel : PercentualSubstituicaoTributariaSimplesNacionalViewModel
    {
        public PercentualSubstituicaoTributariaSimplesNacionalInterestadualViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Unlike the base class's properties, the setter passes no write-back callback; the value
        /// reaches a DTO through AtualizarDto.
        /// </summary>
        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value); }
        }

        public override void ProjectedAsViewModel()
        {
            PercentualFundoCombatePobreza = Dto.PercentualFundoCombatePobreza;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any T that is not a PercentualDto, or null, makes the method return without changes.
            // The cast keeps the same object, so the base writes land on the caller's dto.
            var tributacao = dto as PercentualDto;
            if (tributacao.IsNull())
            {
                return;
            }

            tributacao.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;

            base.AtualizarDto(ref tributacao);
        }
    }
}
