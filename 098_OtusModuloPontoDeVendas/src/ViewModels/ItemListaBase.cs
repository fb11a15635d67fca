/*
 * Groups stock items into a Lista of child items built by ItemBaseFactory, keeping this item's
 * Quantidade equal to the sum of the children's quantities. Obter rebuilds a stock entry from the
 * children that have a quantity. The static Criar returns only the list built from a plain
 * sequence.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;

    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class ItemListaBase : ItemBase
    {
        private readonly IItemEstoqueBase _itemEstoque;

        public Lista<ItemBase> Lista { get; protected set; } = new Lista<ItemBase>();

        /// <summary>
        /// Used only by Criar, which keeps the list and drops this wrapper; _itemEstoque stays
        /// unset on this path.
        /// </summary>
        private ItemListaBase(IEnumerable<IItemEstoque> itensEstoque)
        {
            // The subscription must exist before items are added, so that each added child's
            // quantity changes are tracked.
            AssinarEventos();

            foreach (var item in itensEstoque.Select(item => FluentFactory<ItemBaseFactory>.Init().ComItem(item).Criar()))
            {
                Lista.Adicionar(item);
            }
        }

        protected ItemListaBase(IItemEstoqueBase itemEstoque )
        {
            this._itemEstoque = itemEstoque;
            AssinarEventos();

            foreach (var item in itemEstoque.Lista.Select(item => FluentFactory<ItemBaseFactory>.Init().ComItem(item).Criar()))
            {
                Lista.Adicionar(item);
            }
        }

        private void AssinarEventos()
        {
            // Any child's quantity change recomputes the total over all children. For example,
            // children at 2 and 3 give Quantidade 5, and setting the first to 0 gives 3.
            Lista.WhenAdicionouItem.Subscribe(x => x.WhenAlterouQuantidade.Subscribe(y =>
            {
                Quantidade = Lista.Itens.Sum(z => z.Quantidade);
            }));
        }

        public override IItemEstoque Obter()
        {
            // Children with zero or negative quantity are left out, so only chosen entries reach
            // _itemEstoque.Criar.
            return _itemEstoque.Criar(Lista.Itens.Where(x => x.Quantidade > 0).Select(z => z.Obter()).ToList());
        }

        public override void Dispose()
        {
            // Disposes the list before the base so the child subscriptions end with this item.
            Lista.Dispose();

            base.Dispose();
        }

        public static Lista<ItemBase> Criar(IEnumerable<IItemEstoque> itensEstoque)
        {
            return new ItemListaBase(itensEstoque).Lista;
        }
    }
}
