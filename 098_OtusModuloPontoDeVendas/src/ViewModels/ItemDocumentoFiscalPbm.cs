/*
 * Builds a fiscal-document product item for a MedicamentoPbmLocal and derives its discount and
 * transfer value from the ProdutoAutorizado attached to that medicine. The constructor computes
 * Desconto once. ValorRepassePbm is recomputed on every read. ObterProdutoVendido and
 * ObterProdutoAutorizado pass the item's description, number, discount and local price on to other
 * objects.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using Otus.Modulo.PontoDeVendas.Aggregates;

    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;

    public class ItemDocumentoFiscalPbm : ItemDocumentoFiscalProduto
    {
        public ItemDocumentoFiscalPbm(MedicamentoPbmLocal medicamentoPbmLocal)
            : base(medicamentoPbmLocal)
        {
            ProdutoAutorizado = medicamentoPbmLocal.ProdutoAutorizado;

            // A discount applies only when the authorized price is positive and below the local
            // price. For example, Preco 20 and PrecoUnitario 15 give 5 per unit, and Quantidade 2
            // makes Desconto 10. An authorized price of 0, or one of 20 or more, gives 0.
            var desconto = ProdutoAutorizado.PrecoUnitario > 0 && ProdutoAutorizado.PrecoUnitario < medicamentoPbmLocal.Preco ? medicamentoPbmLocal.Preco - ProdutoAutorizado.PrecoUnitario : 0;
            Desconto = desconto * (decimal)ProdutoAutorizado.Quantidade;
        }

        public ProdutoAutorizado ProdutoAutorizado { get; protected set; }

        public decimal ValorRepassePbm
        {
            // Repasse is per unit, so it is multiplied by the authorized quantity; for example,
            // Repasse 3 and Quantidade 2 give 6.
            get { return ProdutoAutorizado.Repasse * (decimal)ProdutoAutorizado.Quantidade; }
        }

        /// <summary>
        /// Builds the sold-product record through ProdutoVendidoFactory from this item's
        /// description, authorization, item number and the given TipoPbm.
        /// </summary>
        public IProdutoVendido ObterProdutoVendido(TipoPbm tipoPbm)
        {
            return FluentFactory<ProdutoVendidoFactory>.Init()
                .SetarDescricaoProduto(Descricao)
                .SetarProdutoAutorizado(ProdutoAutorizado)
                .SetarNumeroItem(NumeroItem)
                .SetarTipoPbm(tipoPbm)
                .Criar();
        }

        /// <summary>
        /// Attaches this item's computed Desconto, description and the local product's price to
        /// ProdutoAutorizado, and returns whatever ComPrecoFarmacia yields.
        /// </summary>
        public ProdutoAutorizado ObterProdutoAutorizado()
        {
            return ProdutoAutorizado
                .ComDesconto(this.Desconto)
                .ComDescricao(Descricao)
                .ComPrecoFarmacia(ProdutoServicoLocal.Preco);
        }
    }
}
