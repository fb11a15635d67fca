/*
 * Derives the previously charged amounts from the item passed to SetarItem. The taxed quantity
 * comes from the item's quantity and the product's taxable unit factor. The ad rem value is
 * computed from that quantity and the stored rate through CalculoService. Only the rate is stored,
 * and only subclasses can set it; the quantity and value are recomputed on every read, so they
 * follow later changes to the item.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;

    public class PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormente : Percentual, IGrupoIcms61, IPercentualMonofasicoRetidoAnteriormente, IPercentualDigitado, IPercentual
    {
        protected IItemDocumentoAuxiliarProduto Item;

        private decimal percentualAdRemRetidoAnteriormente;

        public virtual decimal QuantidadeTributadaRetidaAnteriormente
        {
            get
            {
                // With no item attached, or no product, the quantity and the factor both fall back
                // to zero. The quantity is then zero, and the value is whatever the service
                // returns for a zero quantity.
                var quantidade = this.Item?.Quantidade ?? 0m;
                var fator = this.Item?.ProdutoServico?.FatorUnidadeMedidaTributavel ?? 0m;
                // A positive factor converts the item quantity to the taxable unit; for example, a
                // quantity of 10 with a factor of 1000 gives 10000. A factor of zero or below
                // leaves the 10 unchanged.
                return fator > 0 ? quantidade * fator : quantidade;
            }
        }

        public virtual decimal PercentualAdRemRetidoAnteriormente
        {
            get
            {
                return this.percentualAdRemRetidoAnteriormente;
            }

            protected set
            {
                this.percentualAdRemRetidoAnteriormente = value;
            }
        }

        public virtual decimal ValorAdRemRetidoAnteriormente
        {
            get
            {
                // Always uses the scaled quantity from the property above, never the raw item
                // quantity.
                return CalculoService.CalcularValorImpostoUnidade(this.QuantidadeTributadaRetidaAnteriormente, this.PercentualAdRemRetidoAnteriormente);
            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            this.Item = item;
            base.SetarItem(item);
        }

        public PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormente()
        {
        }
    }
}
