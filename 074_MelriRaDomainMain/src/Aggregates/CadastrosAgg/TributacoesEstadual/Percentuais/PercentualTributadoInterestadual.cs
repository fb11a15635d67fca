/*
 * Computes interstate ICMS figures for an item: the destination-state base, the interstate and
 * internal rates, the poverty-fund amount, and how the rate difference is split between
 * destination and origin states. The interstate rate and the partilha share come from
 * PercentualInterestadualService, read from the inherited Item, so the item must be set before
 * these getters are read. With no FormulaDifal, or a DifalPorFora formula, the plain
 * ValorBaseCalculo is used. Otherwise the base is grossed up by the internal rate.
 * ValorDiferencialAliquota feeds both state shares.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoInterestadual : PercentualTributado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        #region Implementation of IPercentualFundoCombatePobreza

        /// <summary>
        /// The poverty-fund base is the inherited ValorBaseCalculo, while
        /// ValorICMSFundoCombatePobreza uses the destination-state base instead.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza => ValorBaseCalculo;

        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        #endregion

        #region Implementation of IPercentualInterno

        public virtual decimal PercentualInterno { get; protected set; }

        #endregion

        #region Implementation of IPercentualInterestadual

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                var formulaDifal = Item?.FormulaDifal;

                // A missing item or formula is handled like DifalPorFora, so the base stays
                // unchanged.
                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                {
                    return ValorBaseCalculo;
                }

                decimal valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Removes the interstate tax and grosses the rest up by the internal rate. With
                // base 1000, PercentualInterno 18 and an interstate value of 120, this is 880 /
                // 0.82, about 1073.17.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(
                    (ValorBaseCalculo - valorICMSInterestadual) / (decimal.One - (PercentualInterno / new decimal(100))));
            }
        }

        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual(Item);

        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);

        public virtual decimal ValorICMSFundoCombatePobreza
            => CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualFundoCombatePobreza);

        private decimal ValorDiferencialAliquota
        {
            get
            {
                var formulaDifal = Item?.FormulaDifal;

                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                {
                    // In the por fora case the rate gap is applied to the original base: internal
                    // 18 and interstate 12 apply 6 points to ValorBaseCalculo.
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);
                }

                decimal valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Otherwise the internal rate is applied to the grossed-up base, and the
                // interstate tax, computed on the original base, is subtracted.
                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorICMSInterestadual;
            }
        }

        public virtual decimal ValorICMSUFDestinatario => CalculoService.CalcularValorImposto(ValorDiferencialAliquota, PercentualPartilha);

        /// <summary>
        /// Uses the complement of PercentualPartilha, so the two shares split the whole difference:
        /// with partilha 60 the destination gets 60 percent and the origin 40 percent.
        /// </summary>
        public virtual decimal ValorICMSUFRemetente => CalculoService.CalcularValorImposto(ValorDiferencialAliquota, (new decimal(100) - PercentualPartilha));

        #endregion
    }
}
