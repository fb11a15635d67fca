using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    /// <summary>
    /// Classe contendo as informações das situações tributárias de Substituição Tributária porém com a desoneração do ICMS
    /// </summary>
    public class PercentualSubstituicaoTributariaDesonerado : PercentualSubstituicaoTributaria, IPercentualDesonerado
    {
        /// <summary>
        /// Motivo de Desoneração do ICMS
        /// </summary>
        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }

        /// <summary>
        /// Indicador de desoneração de ICMS
        /// </summary>
        public virtual int IndicadorDesoneracao { get; protected set; }

        /// <summary>
        /// Tipo Base de Cálculo Desonerado (Trib. Municipal.)
        /// </summary>
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

        /// <summary>
        /// Waived amount grossed up from the item base: base 100 with ICMS 18% and FCP ST 2% gives
        /// 100 / 0.80 * 0.20 = 25.00.
        /// </summary>
        public virtual decimal ValorICMSDesonerado
        {
            get
            {
                // A waiver reason code of zero means nothing is waived, so the amount is zero.
                if (MotivoDesoneracaoIcms.Codigo == 0)
                {
                    return 0;
                }

                // With no item set yet, the base and so the amount are zero.
                var valorBase = Item == null ? decimal.Zero : Item.ValorParaCalculoBaseImposto;
                var percentual = (PercentualIcms + PercentualFundoCombatePobrezaStInterno) / 100;

                return HelperDecimal.ArredondarParaDuasCasasDecimais((valorBase / (decimal.One - percentual)) * percentual);

            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The base call runs first so that Item is in place before ValorICMSDesonerado reads
            // it.
            base.SetarItem(item);
            // The waived amount is added as a negative, so it reduces the item's taxes only when
            // the item asks for it.
            if (item.DescontarValorIcmsDesonerado)
                item.AdicionarImposto(-this.ValorICMSDesonerado);
        }
    }
}
