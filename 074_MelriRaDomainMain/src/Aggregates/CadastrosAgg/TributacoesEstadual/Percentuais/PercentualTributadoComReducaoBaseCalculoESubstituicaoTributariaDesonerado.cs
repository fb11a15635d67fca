/*
 * Extends the reduced-base ICMS plus substitution (ST) percentage with ICMS desoneration, the
 * relief amount in Brazilian ICMS. It derives the desonerated ICMS and ICMS-ST values on demand
 * from the inherited rates and the item's base values. When an item is attached and asks for it,
 * the desonerated ICMS is subtracted from that item's tax.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{

    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesonerado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributaria, IPercentualDesonerado,
    IPercentualDesoneradoSubstituicaoTributaria
    {
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }
        public virtual int IndicadorDesoneracao { get; protected set; }
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

        public virtual decimal ValorICMSDesonerado
        {
            get
            {
                // A missing motive, or one whose code is 0, means no desoneration, so the value is
                // zero.
                if (MotivoDesoneracaoIcms == null || MotivoDesoneracaoIcms.Codigo.Equals(0))
                {
                    return 0;
                }

                var item = Item;
                decimal valorBase = item != null ? item.ValorParaCalculoBaseImposto : 0;

                // The base is grossed up by the combined ICMS plus poverty-fund rate. Example:
                // base 100, rates 18 plus 2, reduction 50 gives 100 × (1 − 0.2 × 0.5) / 0.8 =
                // 112.5.
                decimal baseCalculoDesonerado =
                    (valorBase *
                     (1 - (((PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100) *
                           (1 - (PercentualReducaoBaseCalculo / 100))))) /
                    (1 - ((PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100));

                // Only the difference over the original base is the desonerated amount, 12.5 in
                // that example.
                decimal valorCalculoDesonereado = baseCalculoDesonerado - valorBase;
                return valorCalculoDesonereado.ArredondarParaDuasCasasDecimais();
            }
        }

        /// <summary>
        /// Passes the item's ST base value, 0 with no item, and 100 plus the MVA percentage to the
        /// calculation service.
        /// </summary>
        private decimal BaseCalculoDesoneradoSt => CalculoService.CalcularBaseCalculoImposto(this.Item != null ? Item.ValorParaCalculoBaseImpostoSt : 0, 100 + PercentualMva);

        public virtual decimal ValorICMSDesoneradoSt
        {
            get
            {
                if (MotivoDesoneracaoIcmsSt == null || MotivoDesoneracaoIcmsSt.Codigo.Equals(0))
                {
                    return 0;
                }

                // Same gross-up as the ICMS value, but uses the ST reduction on the ST base.
                return (((BaseCalculoDesoneradoSt *
                          (1 - (((PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100) *
                                (1 - (PercentualReducaoBaseCalculoSt / 100))))) /
                         (1 - ((PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100))) -
                        BaseCalculoDesoneradoSt).
                    ArredondarParaDuasCasasDecimais();
            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The item must not be null, since its flag is read directly after the base call.
            base.SetarItem(item);

            if (item.DescontarValorIcmsDesonerado)
            {
                // The value is negated so that adding it lowers the item's tax.
                item.AdicionarImposto(this.ValorICMSDesonerado * -1);
            }
        }


    }
}
