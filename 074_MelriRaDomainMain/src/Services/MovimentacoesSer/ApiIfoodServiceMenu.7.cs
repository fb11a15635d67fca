/*
 * Publishes local quick menus to an iFood catalog, one category per menu. Remote categories, the
 * remote product list and the local presets are loaded once and shared by every menu and item. For
 * each menu, a category whose reference matches the menu id is updated and emptied, or created if
 * the menu is enabled. Each enabled item then has its stored option groups removed, and its
 * product, category link, complements and presets are sent in that order.
 */
namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Exceptions;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
    using System;
    using System.Linq;
    using System.Threading.Tasks;


    /// <summary>
    /// Parcial reserva para o envio de menus e categorias para o IFood.
    /// </summary>
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        public async Task EnviarMenus(System.Collections.Generic.IEnumerable<MenuRapido> menus, Catalog ifoodCatalog)
        {
            // An empty sequence returns before any remote call is made.
            if (!menus.Any())
                return;

            var ifoodCategorias = await this._apiIfood.GetAsync<ListCategories, System.Collections.Generic.IEnumerable<Category>>(ListCategories.Criar().ComCatalogo(ifoodCatalog.catalogId).ComMerchant(this._merchantId));

            // Combines products attached to menus directly with those reached through menu items;
            // Union drops repeats under the type's default equality.
            var produtosSincronizados = menus.SelectMany(m => m.ProdutosEmpresa).Union(menus.SelectMany(m => m.ItensMenuRapido.Select(i => i.ProdutoEmpresa)));

            var produtosIfood = await this._apiIfood.ListarTodosProdutos(this._merchantId);

            var predefinicoes = this._predefinicaoMenuRapidoRepository.Find(EntityBaseSpecification<PredefinicaoMenuRapido>.All());

            foreach (var menu in menus)
            {
                // When this flag is false, the loop runs but does nothing, so no menu is sent.
                if (this._sincronizarCardapio)
                {
                    // Categories are matched only by their reference text, which must equal the
                    // menu id as a string.
                    var categoria = ifoodCategorias.FirstOrDefault(c => c.reference == menu.MenuRapidoId.ToString());

                    if (categoria == null)
                    {
                        // A disabled menu is skipped only when it has no remote category; an
                        // existing category for a disabled menu is still updated and emptied
                        // below.
                        if (!menu.Habilitado)
                            continue;

                        try
                        {
                            categoria = await this.CriarCategoria(menu, ifoodCatalog);
                        }
                        catch (ExceptionIfoodConflict e)
                        {
                            // A conflict on creation is logged and skips all items of that menu.
                            this._logService.Log("Ifood EnviarMenus: menu {0} ignorado no catálogo {1}: {2}",
                                menu.MenuRapidoId, ifoodCatalog.catalogId, e.Message);
                            continue;
                        }
                    }
                    else
                    {
                        await this.AtualizarCategoria(menu, ifoodCatalog, categoria);

                        // Every item already in the category is deleted, using the list fetched at
                        // the start, so the items are added again from scratch below.
                        foreach (var item in categoria.items)
                        {
                            await this._apiIfood.Delete<DeleteItem>(DeleteItem.Criar().ComMerchant(this._merchantId).ComCategoria(categoria.id).ComItem(item.itemId));
                        }
                    }

                    foreach (var itemMenuRapido in menu.ItensMenuRapido.Where(i => i.Habilitado))
                    {
                        // Option groups stored for this product are deleted before the product is
                        // sent again.
                        var opcoes = this._ifoodOptionGroupMenuRapidoRepository.Find(IfoodOptionGroupMenuRapidoSpecifications.PorProdutoEmpresaReferencia(EntityBaseSpecification<IfoodOptionGroupMenuRapido>.All(),
                            itemMenuRapido.ProdutoEmpresa.ProdutoEmpresaId.ToString()));

                        foreach (var opcao in opcoes)
                            await this.DeletarGrupoOpcoes(opcao);

                        // This is null when no remote product has this reference, and it is passed
                        // on unchanged.
                        var produtoIfood = produtosIfood.elements.FirstOrDefault(p => p.reference == itemMenuRapido.ProdutoEmpresa.ProdutoEmpresaId.ToString());
                        var produtoSincronizado = produtosSincronizados.FirstOrDefault(p =>
                            p.ProdutoEmpresaId == itemMenuRapido.ProdutoEmpresa.ProdutoEmpresaId);

                        var produtoIfoodCriado = await this.EnviarProduto(itemMenuRapido, produtoIfood, produtoSincronizado);

                        // A conflict while linking the item is ignored, so complements and presets
                        // are still sent for it.
                        try
                        {
                            await this.EnviarItemCategoria(
                                categoria,
                                itemMenuRapido,
                                produtoSincronizado,
                                produtoIfoodCriado);
                        }
                        catch (ExceptionIfoodConflict)
                        {
                        }

                        await this.EnviarComplementos(produtosIfood, produtosSincronizados, itemMenuRapido, produtoIfoodCriado);

                        await this.EnviarPredefinicoes(produtosIfood, predefinicoes, itemMenuRapido, produtoIfoodCriado);
                    }
                }
            }
        }
    }
}
