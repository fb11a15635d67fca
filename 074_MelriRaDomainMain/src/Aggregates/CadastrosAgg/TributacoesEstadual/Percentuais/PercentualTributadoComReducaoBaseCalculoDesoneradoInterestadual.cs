/*
 * Computes the ICMS waived on an interstate item taxed with a reduced calculation base, and can
 * take that amount off the item's tax. TipoBaseCalculoDesonerado chooses the formula: Percentual
 * grosses the item value up by the ICMS rate, while any other type uses the reduced base and adds
 * the internal poverty-fund rate. Both formulas return zero when there is no waiver reason, its
 * code is 0, or there is no item. SetarItem reads ValorICMSDesonerado at once, so the rates and
 * reason must already be set.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoDesoneradoInterestadual : PercentualTributadoComReducaoBaseCalculoInterestadual, IPercentualDesonerado
    {
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }
        public virtual int IndicadorDesoneracao { get; protected set; }
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }


        public virtual decimal ValorICMSDesonerado
        {
            get
            {
                if (TipoBaseCalculoDesonerado == TipoBaseCalculoDesonerado.Percentual)
                    return RetornarValorDeIcmsSemReducao();
                else 
                    return RetornarValorDeIcmsComReducao();
            }
        }

        private decimal RetornarValorDeIcmsSemReducao()
        {
            if (MotivoDesoneracaoIcms == null || MotivoDesoneracaoIcms.Codigo == 0)
                return decimal.Zero;

            if (Item == null)
                return decimal.Zero;

            // Example: value 100 and ICMS 18 give base 100 / 0.82 ≈ 121.95, so the waived amount
            // is 0.18 × 121.95 ≈ 21.95.
            var baseCalculoIcms = Item.ValorParaCalculoBaseImposto / (decimal.One - (PercentualIcms / 100));

            return ((PercentualIcms / 100) * baseCalculoIcms).ArredondarParaDuasCasasDecimais();
        }

        private decimal RetornarValorDeIcmsComReducao()
        {
            if (MotivoDesoneracaoIcms == null || MotivoDesoneracaoIcms.Codigo == 0)
                return decimal.Zero;

            if (Item == null)
                return decimal.Zero;
            
            // Example: value 100, ICMS 18 plus fund 2 (20%) and reduction 50 give base 100 × (1 −
            // 0.2 × 0.5) = 90, so the result is 90 / 0.8 − 100 = 12.50.
            var baseCalculoIcms = Item.ValorParaCalculoBaseImposto * 
                (decimal.One - (((PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100) * (decimal.One - (PercentualReducaoBaseCalculo / 100))));

            return ((baseCalculoIcms / (decimal.One - ((PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100)))
                - (Item?.ValorParaCalculoBaseImposto ?? decimal.Zero)).ArredondarParaDuasCasasDecimais();
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            base.SetarItem(item);

            // The amount is added as a negative, so it lowers the item's tax only when the item
            // asks for this.
            if (item.DescontarValorIcmsDesonerado)
            {
                item.AdicionarImposto(ValorICMSDesonerado * (-1));
            }
        }
    }
}
