/*
 * Computes the interstate ICMS differential for an item that is taxed with a reduced base and with
 * tax substitution, using rates that were typed in. Every property is recalculated on each read
 * from the current Item. The item's FormulaDifal decides the method. When the formula is absent or
 * is a DifalPorFora, the plain base is used. Otherwise the base is grossed up by the internal
 * rate. The differential is then split between the destination state and the sender using the
 * sharing rate.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadualDigitado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDigitado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal BaseCalculoFundoCombatePobreza { get { return ValorBaseCalculo; } }

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                decimal valorBaseCalculoAux = default(decimal);

                var formulaDifal = Item?.FormulaDifal;

                // With no formula, or with a DifalPorFora, the destination base is the plain base.
                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                    return ValorBaseCalculo;

                valorBaseCalculoAux = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);
                // Removes the interstate tax from the base, then divides by one minus the internal
                // rate. With an internal rate of 18, the divisor is 0.82.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((ValorBaseCalculo - valorBaseCalculoAux) / (1 - (PercentualInterno / 100)));
            }
        }

        public virtual decimal PercentualICMSInterestadual { get { return PercentualInterestadualService.ObterPercentualInterestadual(Item); } }

        /// <summary>
        /// The sharing rate is looked up by the item's date and time.
        /// </summary>
        public virtual decimal PercentualPartilha { get { return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); } }

        public virtual decimal ValorICMSFundoCombatePobreza { get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza); } }

        private decimal ValorICMSDiferencial
        {
            get
            {
                // A non-positive internal rate gives no differential.
                if (PercentualInterno <= decimal.Zero)
                    return decimal.Zero;

                var formulaDifal = Item?.FormulaDifal;

                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, (PercentualInterno - PercentualICMSInterestadual));

                decimal valorICMSInterestadualAux = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorICMSInterestadualAux;
            }
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            get
            {
                // The destination gets the sharing percentage of the differential. For example, a
                // sharing rate of 80 leaves 20 for ValorICMSUFRemetente.
                return CalculoService.CalcularValorImposto(ValorICMSDiferencial, PercentualPartilha);
            }
        }

        public virtual decimal ValorICMSUFRemetente
        {
            get
            {
                // Uses the complement of the sharing percentage.
                return CalculoService.CalcularValorImposto(ValorICMSDiferencial, (100 - PercentualPartilha));
            }
        }
    }
}
