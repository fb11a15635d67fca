/*
 * Computes the interstate ICMS amounts for an item taxed on a reduced base with tax substitution,
 * adding the poverty-fund (FCP) charge and the rate differential owed between states. The
 * inherited ValorBaseCalculo and PercentualInterno feed every calculation. The interstate rate and
 * the partilha share come from PercentualInterestadualService, based on the Item. The item's
 * FormulaDifal chooses between the plain base and a grossed-up destination base, and the resulting
 * differential is split between the destination and origin states.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    /// <summary>
    /// Percentual Interestadual Tributado com Redução de Base de Calculo e Possui Substituição Tributaria
    /// Este possui FCP e Icms Uf
    /// </summary>
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadual :
        PercentualTributadoComReducaoBaseCalculoESubstituicaoTributaria, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza     => ValorBaseCalculo;
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        /// <summary>
        /// With no item, no formula, or DifalPorFora, the base is returned unchanged. Otherwise the
        /// interstate ICMS is removed and the remainder is grossed up by the internal rate. For
        /// example, base 100, interstate ICMS 12 and internal 18% give 88 / 0.82 = 107.317...,
        /// rounded to 107.32.
        /// </summary>
        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                if (Item == null || Item?.FormulaDifal == null || Item?.FormulaDifal is DifalPorFora)
                    return ValorBaseCalculo;

                var valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);
                return HelperDecimal.ArredondarParaDuasCasasDecimais((ValorBaseCalculo - valorICMSInterestadual) / (decimal.One - (PercentualInterno / new decimal(100))));
            }
        }

        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual(Item);

        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);

        /// <summary>
        /// Zero unless the internal rate is positive. The por-fora path taxes the base at the gap
        /// between the two rates. The other path taxes the destination base at the internal rate
        /// and subtracts the interstate ICMS.
        /// </summary>
        private decimal ValorDiferencialAliquota
        {
            get
            {
                if (PercentualInterno <= decimal.Zero)
                    return decimal.Zero;

                if (Item == null || Item?.FormulaDifal == null || Item?.FormulaDifal is DifalPorFora)
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);

                var valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);
                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorICMSInterestadual;
            }
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get
            {
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza);
            }
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            get
            {
                return CalculoService.CalcularValorImposto(ValorDiferencialAliquota, PercentualPartilha);
            }
        }

        /// <summary>
        /// Uses the complement of PercentualPartilha. With a partilha of 40, the destination
        /// applies 40 and the origin 60.
        /// </summary>
        public virtual decimal ValorICMSUFRemetente
        {
            get
            {
                return CalculoService.CalcularValorImposto(ValorDiferencialAliquota, (new decimal(100) - PercentualPartilha));
            }
        }
    }

}
