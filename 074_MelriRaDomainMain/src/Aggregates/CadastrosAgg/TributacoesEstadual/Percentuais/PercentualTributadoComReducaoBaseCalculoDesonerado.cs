/*
 * Works out the relieved (desonerated) ICMS for a rate that also reduces the calculation base, and
 * can push that amount onto the item as a negative tax. The item's base value feeds one of two
 * formulas, chosen by TipoBaseCalculoDesonerado. SetarItem must link the item first, because both
 * formulas read Item.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoDesonerado : PercentualTributadoComReducaoBaseCalculo, IPercentualDesonerado
    {
        #region Atributos

        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }

        public virtual int IndicadorDesoneracao { get; protected set; }

        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

        #endregion Atributos

        #region Propriedades

        public virtual decimal ValorICMSDesonerado
        {
            get
            {
                // Deduction mode uses the full-rate formula; every other base type falls through
                // to the grossed-up reduced-base formula.
                if (TipoBaseCalculoDesonerado == TipoBaseCalculoDesonerado.TributarSobreValorBaseCalculoComDeducao)
                    return ValorIcmsDesoneradoPorBaseCalculoDeducao();

                return ValorIcmsDesoneradoPorBaseCalculoReduzido();
            }
        }

        #endregion Propriedades

        #region Métodos
        private decimal ValorIcmsDesoneradoPorBaseCalculoDeducao()
        {
            // A missing relief reason, or one with code 0, means there is no relief, so the result
            // is zero.
            if (MotivoDesoneracaoIcms == null || MotivoDesoneracaoIcms.Codigo.Equals(0))
                return decimal.Zero;

            var valorDesoneradoBaseReduzida = Item?.ValorParaCalculoBaseImposto ?? decimal.Zero;

            // Applies PercentualIcms to the unreduced item base, then subtracts the inherited
            // Valor.
            return
                CalculoService.CalcularValorImposto(valorDesoneradoBaseReduzida,
                PercentualIcms) - Valor;
        }

        private decimal ValorIcmsDesoneradoPorBaseCalculoReduzido()
        {
            if (MotivoDesoneracaoIcms == null || MotivoDesoneracaoIcms.Codigo.Equals(0))
                return decimal.Zero;

            var valorDesoneradoBaseReduzida = Item?.ValorParaCalculoBaseImposto ?? decimal.Zero;

            // Grosses up the base so the reduced base equals it, and requires the ICMS plus FCP
            // rate to stay below 100%. For example, with base 100, ICMS 18, FCP 0 and a 50%
            // reduction: 100 × (1 − 0.18 × 0.5) / (1 − 0.18) ≈ 110.98, which gives 10.98 after
            // subtracting 100.
            valorDesoneradoBaseReduzida = valorDesoneradoBaseReduzida * (1 - ((((PercentualIcms + PercentualFundoCombatePobrezaInterno)/100) * 
                (1 - (PercentualReducaoBaseCalculo/100))))) / (1 - ((PercentualIcms + PercentualFundoCombatePobrezaInterno)/100));

            return HelperDecimal.ArredondarParaDuasCasasDecimais(valorDesoneradoBaseReduzida - (Item?.ValorParaCalculoBaseImposto 
                ?? decimal.Zero));
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The base call runs first so Item is set before ValorICMSDesonerado reads it.
            base.SetarItem(item);

            // The amount is negated so the relief lowers the item's total tax.
            if (item.DescontarValorIcmsDesonerado)
                item.AdicionarImposto(ValorICMSDesonerado * decimal.MinusOne);
        }
        #endregion Métodos
    }
}
