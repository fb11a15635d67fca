/*
 * Computes interstate ICMS values for a tax-substitution item. It reads the interstate and
 * internal rates and derives a destination-state base from them. The gap between the two rates
 * gives a state ICMS amount, which is split between the destination and origin states by a sharing
 * percentage looked up from the item's date. All values except the stored
 * PercentualFundoCombatePobreza are recomputed from Item, ValorBaseCalculo and the rate services
 * on each read.
 */
using System;
using MelriRa.Application.Main.Dto.MovimentacoesDto;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComSubstituicaoTributariaInterestadual:PercentualTributadoComSubstituicaoTributaria, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            // The fund base is the inherited base itself, with no destination gross-up.
            get { return ValorBaseCalculo; }
        }
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                // With no item, no DIFAL formula, or the DifalPorFora formula, the inherited base
                // is returned unchanged.
                if (Item == null || Item.FormulaDifal == null || Item.FormulaDifal.Is<DifalPorFora>())
                    return ValorBaseCalculo;

                // Otherwise the interstate tax is removed from the base and the rest is grossed up
                // by the internal rate. For example, base 100, interstate tax 12 and internal rate
                // 18 give 88 / 0.82 = 107.32 after rounding away from zero.
                var valorBaseCalculoInterno = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);
                return Math.Round((ValorBaseCalculo - valorBaseCalculoInterno) / (1 - (PercentualInterno / 100)), 2, MidpointRounding.AwayFromZero);
            }
        }

        public virtual decimal PercentualICMSInterestadual
        {
            get { return PercentualInterestadualService.ObterPercentualInterestadual(Item); }
        }

        public virtual decimal PercentualPartilha
        {
            get { return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); }
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza); }
        }

        private decimal ValorICMSEstadual
        {
            get
            {          
                decimal valorBaseCalculoInterno;

                // The same three cases as the destination base: the tax is taken on the plain base
                // at the gap between the internal and interstate rates.
                if (Item == null || Item.FormulaDifal == null || Item.FormulaDifal.Is<DifalPorFora>())
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);

                // Otherwise the result is the internal tax on the grossed-up destination base
                // minus the interstate tax on the original base.
                valorBaseCalculoInterno = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorBaseCalculoInterno;
            }
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            // The destination and origin shares use complementary rates, PercentualPartilha and
            // 100 minus it, on the same state amount.
            get { return CalculoService.CalcularValorImposto(ValorICMSEstadual, PercentualPartilha); }
        }

        public virtual decimal ValorICMSUFRemetente
        {
            get { return CalculoService.CalcularValorImposto(ValorICMSEstadual, (100 - PercentualPartilha)); }
        }
    }
}
