/*
 * Extends the Simples Nacional reduced-base, tax-substitution percentage with interstate figures:
 * the fund-against-poverty value, a destination-state base, and the split of the internal ICMS
 * difference between the destination and origin states. The interstate rate comes from the item
 * through PercentualInterestadualService, and the split share comes from the item's DataHora.
 * ValorICMSInternoDestinatario feeds both state values.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalInterestadual : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            get => ValorBaseCalculo;
        }

        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                var formulaDifal = Item?.FormulaDifal;

                // With no formula or a DifalPorFora formula, the inherited base is kept. Any other
                // formula recomputes it.
                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                {
                    return ValorBaseCalculo;
                }

                decimal valorFinal = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Percentages are on a 0–100 scale. With base 100, interstate 12, internal 18 and
                // valorFinal 12, this gives 88 / 0.82 = 107.32 after rounding.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((ValorBaseCalculo - valorFinal) /
                                                                     (1 - ((PercentualInterno / 100))));
            }
        }

        public virtual decimal PercentualICMSInterestadual
        {
            get
            {
                return PercentualInterestadualService.ObterPercentualInterestadual(Item);
            }
        }

        public virtual decimal PercentualPartilha
        {
            get
            {
                return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);
            }
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get { return CalculoService.CalcularValorImposto(BaseCalculoFundoCombatePobreza, PercentualFundoCombatePobreza); }
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            get { return CalculoService.CalcularValorImposto(ValorICMSInternoDestinatario, PercentualPartilha); }
        }

        public virtual decimal ValorICMSUFRemetente
        {
            // This uses the complement of the split share, so with a share of 60 the origin
            // receives the remaining 40.
            get { return CalculoService.CalcularValorImposto(ValorICMSInternoDestinatario, (100 - PercentualPartilha)); }

        }

        private decimal ValorICMSInternoDestinatario
        {
            get
            {
                decimal _ValorICMSInternoDestinatario;

                // A non-positive internal rate yields zero, and both state shares are then
                // computed from zero.
                if (PercentualInterno <= 0) return 0;

                var formulaDifal = Item?.FormulaDifal;

                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                {
                    // The rate difference is applied directly, for example 18 - 12 = 6 percent of
                    // the base.
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);
                }

                _ValorICMSInternoDestinatario = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // This is the internal-rate tax on the recomputed base minus the interstate tax on
                // the original base.
                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - _ValorICMSInternoDestinatario;

            }
        }
    }
}
