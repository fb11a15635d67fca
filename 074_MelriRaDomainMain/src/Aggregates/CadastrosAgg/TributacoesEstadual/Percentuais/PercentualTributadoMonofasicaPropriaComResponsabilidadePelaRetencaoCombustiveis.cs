/*
 * Computes the per-unit (ad rem) tax amounts for a fuel item that carries its own single-phase tax
 * plus a retained portion. The taxable quantity is the item quantity, scaled by the product's
 * taxable unit factor when that factor is positive. Both ad rem values pass that quantity and
 * their own rate to CalculoService.CalcularValorImpostoUnidade. SetarItem must run before these
 * values mean anything, because until then Item is null and the quantity is zero; it then adds the
 * retained amount to the item.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{// Mono própria com responsabilidade de retenção.
    public class PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveis : Percentual, IPercentualMonofasicoRetido, IGrupoIcms15, IGrupoIcmsSn15
    {
        protected IItemDocumentoAuxiliarProduto Item;

        public virtual decimal PercentualAdRem { get; protected set; }
        public virtual decimal PercentualAdRemRetido { get; protected set; }

        public virtual decimal QuantidadeTributada => RetornarQuantitadeTributavel();

        public virtual decimal QuantidadeTributadaRetida => RetornarQuantitadeTributavel();

        public virtual decimal RetornarQuantitadeTributavel()
        {
            // With no item assigned, the quantity is zero, so both ad rem values are computed on
            // zero.
            decimal quantidadeTributavel = Item?.Quantidade ?? decimal.Zero;

            IItemDocumentoAuxiliarProduto item = Item;
            if (item != null)
            {
                decimal? fatorUnidadeMedidaTributavel = item.ProdutoServico?.FatorUnidadeMedidaTributavel;

                // A null, zero or negative factor is ignored and the raw quantity is kept; for
                // example, a quantity of 10 with a factor of 1.5 gives 15.
                if (fatorUnidadeMedidaTributavel != null &&
                    fatorUnidadeMedidaTributavel > decimal.Zero)
                    return quantidadeTributavel * fatorUnidadeMedidaTributavel.Value;
            }

            return quantidadeTributavel;
        }

        /// <summary>
        /// The quantity is recomputed on every read, so these values follow later changes to the
        /// item's quantity or product.
        /// </summary>
        public virtual decimal ValorAdRem => CalculoService.CalcularValorImpostoUnidade(RetornarQuantitadeTributavel(), PercentualAdRem);
        public virtual decimal ValorAdRemRetido => CalculoService.CalcularValorImpostoUnidade(RetornarQuantitadeTributavel(), PercentualAdRemRetido);

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            Item = item;
            base.SetarItem(item);
            
            // Item is assigned first, so the retained value added here is computed on the real
            // quantity rather than zero.
            item.AdicionarImposto(ValorAdRemRetido);
        }
    }
}
