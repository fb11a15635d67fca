/*
 * Remaps an iFood menu to match a requested mapping. It loads the menu, walks each catalog's
 * categories and their items, and matches each one against the request by external code. A matched
 * entry is then either paused or given a new code, and each success is counted in the result and
 * recorded in the history. Three complement passes follow, sharing the same menu, the filtered
 * request lists, the result and the history. Each change goes through Log, and only a true return
 * is counted and recorded.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        public async Task<ResultadoRemapeamentoIfoodDto> Remapear(RemapeamentoIfoodDto remapeamento, IfoodRemapeamento historico)
        {
            ResultadoRemapeamentoIfoodDto resultado = new ResultadoRemapeamentoIfoodDto();

            CardapioIfood cardapio = await ObterCardapio();

            List<RemapeamentoCategoriaIfoodDto> categorias = remapeamento.Categorias.ToListEmptyWhenNull();
            // Complements without a CodigoProduto are dropped here, so none of the later
            // complement passes ever see them.
            List<RemapeamentoComplementoIfoodDto> complementos = remapeamento.Complementos.ToListEmptyWhenNull().Where(c => !string.IsNullOrEmpty(c.CodigoProduto)).ToList();

            foreach (CatalogoIfood catalogo in cardapio.Catalogos)
            {
                foreach (Category categoria in catalogo.Categorias)
                {
                    // A menu category with no request entry whose Codigo equals its externalCode
                    // is skipped, along with all of its items.
                    RemapeamentoCategoriaIfoodDto categoriaMapeada = categorias.FirstOrDefault(c => c.Codigo == categoria.externalCode);

                    if (HelperObject.IsNull(categoriaMapeada))
                    {
                        continue;
                    }

                    bool categoriaAlterada = !string.IsNullOrEmpty(categoriaMapeada.Codigo) && categoria.externalCode != categoriaMapeada.Codigo;

                    if (categoriaAlterada)
                    {
                        // The flag is overwritten by Log's result, so a change that does not
                        // succeed is neither counted nor added to the history.
                        categoriaAlterada = await Log(resultado, $"Categoria {categoria.name}", async () => await RemapearCategoria(catalogo, categoria, categoriaMapeada));
                    }

                    if (categoriaAlterada)
                    {
                        resultado.Categorias++;
                        historico.Registrar(TipoAlteracaoRemapeamentoIfood.Categoria, categoria.name, categoria.externalCode, catalogo.CatalogId, categoria.id, null, null, null);
                    }

                    foreach (CategoryItem item in categoria.items.ToListEmptyWhenNull())
                    {
                        // Items are matched by Plu against the item's externalCode; a category
                        // entry with null Itens matches nothing.
                        RemapeamentoItemIfoodDto itemMapeado = categoriaMapeada.Itens.ToListEmptyWhenNull().FirstOrDefault(c => c.Plu == item.externalCode);

                        if (HelperObject.IsNull(itemMapeado))
                        {
                            continue;
                        }

                        if (itemMapeado.Pausar)
                        {
                            // An item whose status is already "UNAVAILABLE" gets no pause call and
                            // is not counted in ItensPausados.
                            bool itemPausado = item.status != "UNAVAILABLE";

                            if (itemPausado)
                            {
                                itemPausado = await Log(resultado, $"Item {item.name}", async () => await PausarItem(catalogo, item));
                            }

                            if (itemPausado)
                            {
                                resultado.ItensPausados++;
                                historico.Registrar(TipoAlteracaoRemapeamentoIfood.Item, item.name, item.externalCode, catalogo.CatalogId, categoria.id, item.id, null, item.status);
                            }
                        }
                        else
                        {
                            // A code change needs a non-empty CodigoProduto that differs from the
                            // current code: externalCode "A1" with CodigoProduto "B2" calls
                            // RemapearItem, while "A1" or an empty value does not.
                            bool itemRemapeado = !string.IsNullOrEmpty(itemMapeado.CodigoProduto) && item.externalCode != itemMapeado.CodigoProduto;

                            if (itemRemapeado)
                            {
                                itemRemapeado = await Log(resultado, $"Item {item.name}", async () => await RemapearItem(catalogo, item, itemMapeado));
                            }

                            if (itemRemapeado)
                            {
                                resultado.Itens++;
                                historico.Registrar(TipoAlteracaoRemapeamentoIfood.Item, item.name, item.externalCode, catalogo.CatalogId, categoria.id, item.id, null, item.status);
                            }
                        }
                    }
                }
            }

            // Collected from every requested category, including those absent from the menu: only
            // items marked for pausing that also carry a CodigoProduto.
            List<RemapeamentoItemIfoodDto> itensComplementosMapeados = categorias.SelectMany(c => c.Itens).Where(i => i.Pausar && !string.IsNullOrEmpty(i.CodigoProduto)).ToList();

            // The three complement passes run one after another, after every catalog has been
            // walked, and all add to the same result and history.
            await RemapearItensComplementos(cardapio, itensComplementosMapeados, complementos, resultado, historico);
            await RemapearComplementos(cardapio, complementos, resultado, historico);
            await RemapearComplementosCategorias(cardapio, categorias, complementos, resultado, historico);

            return resultado;
        }
    }
}
