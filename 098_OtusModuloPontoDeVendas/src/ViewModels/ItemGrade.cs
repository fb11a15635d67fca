/*
 * Wraps one grid-stock entry (row and column descriptions, available balance, barcode) as a
 * selectable item. Obter turns the chosen Quantidade back into a stock item.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

    public class ItemGrade : ItemBase
    {
        private readonly ItemEstoqueGrade _itemEstoqueGrade;

        public ItemGrade(IItemEstoqueGrade itemEstoqueGrade)
        {
            // The "as" cast yields null for any IItemEstoqueGrade that is not an ItemEstoqueGrade,
            // and Obter would then fail, so callers must pass that concrete type.
            this._itemEstoqueGrade = itemEstoqueGrade as ItemEstoqueGrade;
            this.Linha = itemEstoqueGrade.Linha.Descricao;
            this.Coluna = itemEstoqueGrade.Coluna.Descricao;
            this.QuantidadeDisponivel = itemEstoqueGrade.QuantidadeSaldo;
            this.CodigoBarras = itemEstoqueGrade.CodigoBarras;
        }

        public string Linha { get; protected set; }

        public string Coluna { get; protected set; }

        public decimal QuantidadeDisponivel { get; protected set; }

        public string CodigoBarras { get; protected set; }

        /// <summary>
        /// Uses the quantity chosen on this item, not QuantidadeDisponivel.
        /// </summary>
        public override IItemEstoque Obter()
        {
            return _itemEstoqueGrade.Criar(Quantidade);
        }
    }
}
