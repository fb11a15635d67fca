/*
 * Derives the interstate tax split for an item that also carries the base reduction, substitution
 * and deferral rules of the base class. The item's formula chooses the destination-state base.
 * When no formula is set, or the formula is DifalPorFora, the base is left unchanged; otherwise it
 * is grossed up. That base yields a difference amount, which is divided between destination and
 * origin by the share percentage looked up from the item's date. A separate fund amount is taken
 * on the unadjusted base.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadual : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento, Interfaces.IPercentualInterestadual, Interfaces.IPercentualInterno, Interfaces.IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza => ValorBaseCalculo;

        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                // A missing item or formula is treated the same as DifalPorFora.
                if (Item?.FormulaDifal == null || HelperObject.Is<DifalPorFora>(Item.FormulaDifal))
                    return ValorBaseCalculo;

                var valorIcmsInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Removes the interstate tax and grosses up by the internal rate. For example,
                // base 1000 with interstate tax 120 and internal rate 18 gives 880 / 0.82 =
                // 1073.17.
                return Math.Round((ValorBaseCalculo - valorIcmsInterestadual) / (1 - (PercentualInterno / 100)), 2);
            }
        }

        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual(Item);

        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);

        public virtual decimal ValorICMSFundoCombatePobreza => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza);

        private decimal ValorBaseCalculoResuladoUFDestinatario
        {
            get
            {
                // A zero or negative internal rate gives no difference to share.
                if (PercentualInterno <= 0)
                    return 0;

                if (Item?.FormulaDifal == null || HelperObject.Is<DifalPorFora>(Item.FormulaDifal))
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);

                decimal valorResultado;

                valorResultado = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);
                // Internal tax on the grossed-up base, minus the interstate tax on the original
                // base.
                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorResultado;
            }
        }

        public virtual decimal ValorICMSUFDestinatario => CalculoService.CalcularValorImposto(ValorBaseCalculoResuladoUFDestinatario, PercentualPartilha);

        /// <summary>
        /// Uses the complement of the share, so both amounts split the same difference.
        /// </summary>
        public virtual decimal ValorICMSUFRemetente => CalculoService.CalcularValorImposto(ValorBaseCalculoResuladoUFDestinatario, 100 - PercentualPartilha);
    }
}
