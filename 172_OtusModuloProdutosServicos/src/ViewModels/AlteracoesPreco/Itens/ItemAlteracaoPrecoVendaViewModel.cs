/*
 * Row for sale-price edits: Preco starts from the item's sale price, and each change to Preco is
 * copied back into the item's sale price.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens
{
    public class ItemAlteracaoPrecoVendaViewModel : ItemAlteracaoPrecoViewModel
    {
        public ItemAlteracaoPrecoVendaViewModel(AlteracaoPrecoItemDto item, Action<object> removerCommand)
            : base(item, removerCommand)
        {
            Preco = item.Preco.Venda;
        }

        protected override void AlterouPreco()
        {
            // Runs from the Preco setter's change callback, so the DTO follows every edit made in
            // the grid.
            Item.Preco.Venda = Preco;
        }
    }
}
