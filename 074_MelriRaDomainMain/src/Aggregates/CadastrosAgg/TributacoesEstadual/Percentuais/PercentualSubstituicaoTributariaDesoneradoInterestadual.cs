/*
 * Extends the interstate substitution percentage with ICMS exemption data and computes the
 * exempted ICMS amount from the linked item. SetarItem runs the base binding first, then may
 * subtract that amount from the item's taxes.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualSubstituicaoTributariaDesoneradoInterestadual : PercentualSubstituicaoTributariaInterestadual, IPercentualDesonerado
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

        public virtual decimal ValorICMSDesonerado
        {
            get
            {
                // A reason code of zero means no exemption, so nothing is computed.
                if (MotivoDesoneracaoIcms.Codigo == 0)
                {
                    return 0;
                }

                // Without an item the base is zero, which makes the result zero.
                var valorBase = Item == null ? decimal.Zero : Item.ValorParaCalculoBaseImposto;
                // This class uses PercentualFundoCombatePobreza, not the internal ST variant.
                var percentual = (PercentualIcms + PercentualFundoCombatePobreza) / 100;

                // The base is grossed up by the combined rate and then taxed. Example: 12% plus 2%
                // gives 0.14, and a base of 86 gives 86 / 0.86 = 100, then 100 × 0.14 = 14.00.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((valorBase / (decimal.One - percentual)) * percentual);

            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            base.SetarItem(item);
            // The amount is negated so the exempted value reduces the item's tax total.
            if (item.DescontarValorIcmsDesonerado)
                item.AdicionarImposto(-this.ValorICMSDesonerado);

        }

    }
}
