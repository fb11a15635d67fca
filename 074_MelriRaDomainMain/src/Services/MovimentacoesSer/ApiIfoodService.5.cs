/*
 * Publishes a set of menus into one iFood catalog. The catalog's categories, all of the merchant's
 * products and every restaurant note are loaded once and shared by all menus. Each menu is matched
 * to an available category by name. A match is updated and emptied of its items; with no match, a
 * category is created if the menu allows it. Each menu item then has its stored option groups
 * removed, is linked to its product and added to the category, and gets its complements and notes
 * published.
 */
using MelriRa.Application.Main.Dto.Inputs.CadastrosInp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products.Entities;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Exceptions.Helpers;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        private async Task EnviarCardapiosAsync(IEnumerable<Cardapio> cardapios, Catalog ifoodCatalog)
        {
            // An empty input returns before any remote call is made.
            if (cardapios.Any() == false) return;

            // This category list is fetched once and reused for every menu, so categories created
            // in this run are not in it.
            var categoriaFiltro = await _clienteIfood.GetAsync<ListCategories, IEnumerable<Category>>(
                ListCategories.Criar().ComCatalogId(ifoodCatalog.catalogId).ComMerchantId(MerchantId));

            // Items and sub-items from all menus are pooled (Union drops duplicates) so later
            // lookups by pricing reference can find either kind.
            var produtosRequeridos = cardapios
                .SelectMany(c => c.ItensCardapio)
                .Union(cardapios.SelectMany(c => c.ItensCardapioSub));

            var produtos = await _clienteIfood.ListarTodosProdutos(MerchantId);

            var observacoes = _observacaoRestauranteRepository
                .Find(EntityBaseSpecification<ObservacaoRestaurante>.All());

            foreach (var cardapio in cardapios)
            {
                // Checked per menu, so when integration is off, every menu is skipped but the
                // shared lookups above have already run.
                if (!IntegracaoHabilitada)
                    continue;

                // A category only matches when it is AVAILABLE and its name equals the menu's
                // category description exactly; a same-named category in another status leads to
                // the creation path.
                var categoriaCatalogo = categoriaFiltro.FirstOrDefault(x =>
                    x.status == (int)StatusCategoriaZenrizoIfood.AVAILABLE
                    && x.name == cardapio.DescricaoCategoria);

                if (categoriaCatalogo == null)
                {
                    if (!cardapio.CriarCategoriaCasoNaoExistir)
                        continue;

                    try
                    {
                        categoriaCatalogo = await CriarCategoriaAsync(cardapio, ifoodCatalog);
                    }
                    catch (ExceptionIfoodConflict caught)
                    {
                        // A conflict while creating the category skips only this menu; the rest
                        // still go out.
                        Logger().Info("Ifood EnviarCardapios: cardapio {0} ignorado no catálogo {1}: {2}", cardapio.IdCardapio, ifoodCatalog.catalogId, caught.Message);
                        // segue o valse
                        continue;
                    }
                }
                else
                {
                    await AtualizarCategoriaAsync(cardapio, ifoodCatalog, categoriaCatalogo);

                    // Removing every existing item means the category ends up holding only this
                    // menu's items.
                    foreach (var item in categoriaCatalogo.items)
                    {
                        await _clienteIfood.Delete(DeleteItem.Criar()
                            .ComMerchantId(MerchantId)
                            .ComCategoryId(categoriaCatalogo.id)
                            .ComItemId(item.id));
                    }
                }

                foreach (var itemCardapio in cardapio.ItensCardapio)
                {
                    // Option groups stored for this item's reference are deleted before the item
                    // is published again.
                    var optionGroups = _ifoodOptionGroupRepository.Find(IfoodOptionGroupSpecifications.PorProdutoEmpresaReferencia(EntityBaseSpecification<IfoodOptionGroup>.All(), itemCardapio.Referencia)
                    );

                    foreach (var optionGroup in optionGroups)
                    {
                        await ExcluirOptionGroupAsync(optionGroup);
                    }

                    // FirstOrDefault gives null when no product has this uniqueId, and that null
                    // is passed on as is.
                    var produto = produtos.elements.FirstOrDefault(x => x.uniqueId == itemCardapio.Precificacao.Referencia);

                    var produtoServicoEmpresa = produtosRequeridos
                        .FirstOrDefault(x => x.Id == itemCardapio.Precificacao.Referencia);

                    var itemAnunciado = await VincularItemAoProduto(itemCardapio, produto, produtoServicoEmpresa);

                    try
                    {
                        // A conflict means the item is already in the category; it is ignored so
                        // complements and notes are still published below.
                        await CriarItemNaCategoriaAsync(categoriaCatalogo, itemCardapio, produtoServicoEmpresa, itemAnunciado);
                    }
                    catch (ExceptionIfoodConflict)
                    {
                        // produto já anunciado 1x manter
                    }

                    await AnunciarComplementos(produtos, produtosRequeridos, itemCardapio, itemAnunciado);

                    await AnunciarObservacoes(produtos, observacoes, itemCardapio, itemAnunciado);
                }
            }
        }
    }
}
