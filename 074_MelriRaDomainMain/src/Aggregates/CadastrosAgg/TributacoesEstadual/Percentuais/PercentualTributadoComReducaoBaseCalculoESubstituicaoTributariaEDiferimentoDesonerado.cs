/*
 * Computes desonerated ICMS and ICMS-ST amounts from the item held by the base class and the
 * inherited ICMS, poverty-fund, reduction and MVA percentages. SetarItem first lets the base class
 * store the item, then reads the desonerated amount. When the item asks for it, that amount is
 * subtracted from the item's tax.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDesonerado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento, IPercentualDesonerado, IPercentualDesoneradoSubstituicaoTributaria
    {
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }
        public virtual int IndicadorDesoneracao { get; protected set; }
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

        public virtual decimal ValorICMSDesonerado
        {
            get
            {
                // A missing reason, or reason code 0, means nothing is desonerated.
                if (MotivoDesoneracaoIcms == null || MotivoDesoneracaoIcms.Codigo == 0)
                    return decimal.Zero;

                var valorProduto = base.Item == null ? decimal.Zero : base.Item.ValorParaCalculoBaseImposto;
                // With a = (ICMS + FCP)/100 and r = reduction/100, base = v × (1 − a(1 − r)) / (1
                // − a). For v = 100, a = 0.18 and r = 0.5 this gives 91 / 0.82 ≈ 110.98.
                // Subtracting v gives 10.98. If a equals 1, the division by zero throws.
                var basecAlculo = valorProduto * (decimal.One - (((this.PercentualIcms + this.PercentualFundoCombatePobrezaInterno) / 100) * (decimal.One - (this.PercentualReducaoBaseCalculo / 100)))) / (decimal.One - ((this.PercentualIcms + this.PercentualFundoCombatePobrezaInterno) / 100));
                var baseCalculoIpi = base.Item == null ? decimal.Zero : base.Item.ValorParaCalculoBaseImposto;

                return HelperDecimal.ArredondarParaDuasCasasDecimais(basecAlculo - baseCalculoIpi);
            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            base.SetarItem(item);
            if (item.DescontarValorIcmsDesonerado)
            {
                // This relies on base.SetarItem having run, because with a null Item the getter
                // yields zero. The sign is negated so the call lowers the item's tax.
                item.AdicionarImposto(-this.ValorICMSDesonerado);
            }
        }

        private decimal MvaValorIcmsStDesonerado
        {
            get
            {
                var valorProduto = Item == null ? decimal.Zero : Item.ValorParaCalculoBaseImpostoSt;
                // The factor is 100 plus the MVA, for example 140 for an MVA of 40.
                return CalculoService.CalcularBaseCalculoImposto(valorProduto, new decimal(100) + PercentualMva);
            }
        }

        public virtual decimal ValorICMSDesoneradoSt
        {
            get
            {
                if (this.MotivoDesoneracaoIcmsSt == null || this.MotivoDesoneracaoIcmsSt.Codigo == 0)
                    return decimal.Zero;

                // This uses the same gross-up as the ICMS amount, but applies the ST reduction to
                // the MVA base. The unadjusted MVA base is then subtracted.
                var valorSemReduziao = MvaValorIcmsStDesonerado * (decimal.One - (((this.PercentualIcms + this.PercentualFundoCombatePobrezaInterno) / 100) * (decimal.One - (this.PercentualReducaoBaseCalculoSt / 100)))) / (decimal.One - ((this.PercentualIcms + this.PercentualFundoCombatePobrezaInterno) / 100));
                var valorComReducao = MvaValorIcmsStDesonerado;

                return HelperDecimal.ArredondarParaDuasCasasDecimais(valorSemReduziao - valorComReducao);
            }
        }
    }

#pragma warning restore
}
