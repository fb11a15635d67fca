/*
 * Wraps one batch-stock entry (number, manufacture and expiry dates, available balance) as a
 * selectable item. Obter turns the chosen Quantidade back into a stock item.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using System;

    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

    public class ItemLote : ItemBase
    {
        private readonly ItemEstoqueLote _itemEstoqueLote;

        public ItemLote(IItemEstoqueLote itemEstoqueLote)
        {
            // The "as" cast yields null for any IItemEstoqueLote that is not an ItemEstoqueLote,
            // which Obter would dereference, so callers must pass that concrete type.
            this._itemEstoqueLote = itemEstoqueLote as ItemEstoqueLote;
            this.Numero = itemEstoqueLote.Numero;
            this.DataFabricacao = itemEstoqueLote.DataFabricacao;
            this.DataValidade = itemEstoqueLote.DataValidade;
            this.QuantidadeDisponivel = itemEstoqueLote.QuantidadeSaldo;
        }

        public string Numero { get; protected set; }

        public DateTime DataFabricacao { get; protected set; }

        public DateTime DataValidade { get; protected set; }

        public decimal QuantidadeDisponivel { get; protected set; }

        /// <summary>
        /// Creates the stock item from the quantity chosen here; QuantidadeDisponivel is only shown
        /// and is not checked.
        /// </summary>
        public override IItemEstoque Obter()
        {
            return _itemEstoqueLote.Criar(Quantidade);
        }
    }
}
