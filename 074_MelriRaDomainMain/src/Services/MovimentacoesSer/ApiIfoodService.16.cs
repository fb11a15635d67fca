/*
 * Sends current sale prices of menu items to iFood. When UtilizarIfoodApi is off, it hands the
 * items of menus flagged SincronizarIfood to SincronizarItensCardapioIfood instead. Otherwise it
 * lists every product of the merchant. It matches each product by its externalCode to a regular or
 * complementary item of the given menus. Then it sends all resulting price updates in one patch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        #region Métodos Auxiliares

        public async Task AlterarProdutoIfood(IEnumerable<Cardapio> cardapios, bool criarNovos)
        {
            // In this path only regular items are passed on, not complementary ones, and
            // criarNovos is forwarded unchanged.
            if (!UtilizarIfoodApi)
            {
                await SincronizarItensCardapioIfood(cardapios.Where(x => x.SincronizarIfood)
                    .SelectMany(y => y.Itens), criarNovos);
                return;
            }

            var allProducts = await ServicoApiIfood.ListarTodosProdutos((string)GetMerchantId());

            // Union drops items that appear in several menus, using the items' own equality.
            var exist = cardapios.SelectMany(y => y.Itens)
                .Union(cardapios.SelectMany(y => y.ItensComplementares));

            var updatesPrice = new List<UpdatePrice>();

            foreach (var produtoIfood in allProducts.elements.ToListEmptyWhenNull())
            {
                var produtoExistente = exist.FirstOrDefault(x => x.Id == HelperObjectId.TryParseReferencia(produtoIfood.externalCode));
                // iFood products whose externalCode matches no local item are left untouched.
                if (HelperObject.IsNull(produtoExistente)) continue;

                var preco = produtoExistente.Preco.PrecoVendaVigente;
                // If the item is on promotion, the table price goes in as the original value and
                // the promotional price as the value. Otherwise both fields carry the same current
                // price.
                var precoOriginal = produtoExistente.Preco.IsPrecoVendaPromocional()
                    ? produtoExistente.Preco.PrecoVendaTabelaPrecos
                    : preco;

                updatesPrice.Add(UpdatePrice.Criar().ComMerchantId(GetMerchantId())
                    .ComProductId(produtoIfood.id)
                    .ComPrice(Price.Criar().ComOriginalValue(precoOriginal).ComValue(preco)).Comresources(new string[] { }));
            }

            // With no matches, no request is sent.
            if (updatesPrice.Any())
            {
                await ServicoApiIfood.PatchAsync<UpdatePrice, ResponsePathProductPrice>(updatesPrice);
            }
        }

        #endregion
    }
}
