/*
 * Sends the current sale prices of quick-menu products to iFood. When Semaphore is false it hands
 * the menu items to AtualizarPrecoItensMenuAsync. Otherwise it lists the merchant's iFood
 * products, matches each one to a local product, and sends every price in a single patch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using Categories = MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu
    {
        public async Task AtualizarPrecoProdutosAsync(IEnumerable<MenuRapido> menus, bool criarNovos)
        {
            // criarNovos is only used on this path, and only items from menus whose Itens is not
            // null are passed on.
            if (!Semaphore)
            {
                await AtualizarPrecoItensMenuAsync(
                    menus.Where(x => x.Itens != null).SelectMany(x => x.Itens), criarNovos);
                return;
            }

            var productsPagesIfood = await Api.ListarTodosProdutos(GetMerchantId());

            // Products from both the menu items and the options can be matched.
            var produtos = menus.SelectMany(x => x.Itens.Select(y => y.ProdutoServico))
                .Union(menus.SelectMany(x => x.Opcoes.Select(y => y.ProdutoServico)));

            var UpdatePricesIfood = new List<UpdatePrice>();
            foreach (var produtoIfood in productsPagesIfood.elements.ToListEmptyWhenNull())
            {
                // A product is matched when the parsed externalCode equals its Id; iFood products
                // with no match are skipped.
                var produto = produtos.FirstOrDefault(x=>x.Id.Equals(produtoIfood.externalCode.TryParseReferencia()));
                if(HelperObject.IsNull(produto))continue;

                var preco = produto.Preco.PrecoVendaVigente;
                // For a promotional price of 15 with a table price of 20, originalValue is 20 and
                // value is 15; otherwise both are the same.
                UpdatePricesIfood.Add(UpdatePrice.Criar()
                    .ComMerchantId(GetMerchantId())
                    .ComProductId(produtoIfood.id)
                    .ComPrice(Categories.Price.Criar()
                        .ComOriginalValue(produto.Preco.IsPrecoVendaPromocional() ? produto.Preco.PrecoVendaTabelaPrecos : preco)
                        .ComValue(preco))
                    .Comresources(Enumerable.Empty<string>()));
            }

            // One patch carries all updates, and it is skipped when nothing matched.
            if (UpdatePricesIfood.Any())
                await Api.PatchAsync<UpdatePrice, ResponsePathProductPrice>(UpdatePricesIfood);
        }
    }
}
