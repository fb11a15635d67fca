/*
 * Works out how much ICMS is relieved (desonerado) on an interstate item taxed with base reduction
 * and tax substitution, once for the item's own ICMS and once for the ST portion. Each amount
 * comes from a base value, the ICMS rate plus the internal poverty-fund rate, and a reduction
 * percentage. Attaching an item can then subtract the own relieved amount from the item's taxes.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoInterestadual : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaInterestadual, IPercentualDesonerado, IPercentualDesoneradoSubstituicaoTributaria
    {
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }
        public virtual int IndicadorDesoneracao { get; protected set; }
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

        public virtual decimal ValorICMSDesonerado
        {
            get
            {
                // No relief motive, or a motive whose code is 0, means nothing is relieved.
                if (MotivoDesoneracaoIcms == null || MotivoDesoneracaoIcms.Codigo == 0)
                {
                    return 0;
                }

                // With a = (ICMS + fund)/100 and r = reduction/100, the result is V·(1 − a·(1 −
                // r))/(1 − a) − V, where V is the item's base value, or 0 when there is no Item.
                // For example, V = 100, ICMS 18, fund 0 and 50% reduction give 100·0.91/0.82 − 100
                // ≈ 10.98.
                return
                    HelperDecimal.ArredondarParaDuasCasasDecimais(
                        (Item?.ValorParaCalculoBaseImposto ?? 0) *
                        (1 - ((PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100) *
                             (1 - PercentualReducaoBaseCalculo / 100)) /
                        (1 - (PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100) -
                        (Item?.ValorParaCalculoBaseImposto ?? 0));
            }
        }

        /// <summary>
        /// Gives the ST base by passing the item's ST base value (0 without an Item) and 100 plus
        /// the MVA percentage to CalculoService.
        /// </summary>
        private decimal GetValorIcmsDesoneradoSt()
        {
            var valorParaCalculoBaseImpostoSt = Item?.ValorParaCalculoBaseImpostoSt ?? 0;
            return CalculoService.CalcularBaseCalculoImposto(valorParaCalculoBaseImpostoSt,
                100 + PercentualMva);
        }

        public virtual decimal ValorICMSDesoneradoSt
        {
            get
            {
                if (MotivoDesoneracaoIcmsSt == null || MotivoDesoneracaoIcmsSt.Codigo == 0)
                {
                    return 0;
                }

                // Uses the same formula as ValorICMSDesonerado, but on the ST base and with the ST
                // reduction percentage.
                return
                    HelperDecimal.ArredondarParaDuasCasasDecimais(
                        GetValorIcmsDesoneradoSt() *
                        (1 - ((PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100) *
                             (1 - PercentualReducaoBaseCalculoSt / 100)) /
                        (1 - (PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100) -
                        GetValorIcmsDesoneradoSt());
            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            base.SetarItem(item);

            // Only items flagged for it have their taxes lowered, by the relieved amount read
            // after the base call has run.
            if (item.DescontarValorIcmsDesonerado)
            {
                item.AdicionarImposto(ValorICMSDesonerado * -1);
            }
        }
    }
}
