/*
 * Pushes each quick menu to an iFood catalog as a category, then brings the availability of that
 * category's existing products in line with the menu's items. For each menu, the code lists the
 * merchant's categories and looks one up by an external code equal to the menu's Id. If there is
 * none, it creates the category and lists the categories again. It then pages through the products
 * of each category item, matches them to the menu's items by product reference, and hands every
 * match to StatusDisponibilidadeProduto. The calls go through the apiIfoodService and
 * _produtoEmpresaService fields of this partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentications;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Merchants;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Ordenations;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OrderTypes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Pdvs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Pizzas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Prepaids;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Schedules;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Healths;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Polling;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Tracking;
using MelriRa.Infrastructure.Data.Core.Interfaces.Context;
using MelriRa.Infrastructure.Data.Core.Interfaces.Repositories;
using MelriRa.Infrastructure.Crosscutting.Inversor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Exceptions.ErrosNegocio;
using MelriRa.Application.Main.Dto.V2;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Restaurants;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        #region Sincronizar o Menu

        /// <summary>
        /// Works through the menus one at a time, awaiting each call in turn, so the iFood calls
        /// for one menu never overlap those of another.
        /// </summary>
        public async Task AtualizarMenusToIfood(IEnumerable<MenuRapido> menus, Catalog ifoodCatalog)
        {
            // The category list is fetched again for every menu, so a category created for an
            // earlier menu is visible on later passes.
            foreach (var menu in menus)
            {
                //Passa por todas as categorias que há dentro do catalogo
                var ifoodCategories = await PegarTodasAsCategoriasDoMerchant(ifoodCatalog);
                // SingleOrDefault gives null when no category carries this menu's code and throws
                // if two categories share it.
                var categoriaIfood = ifoodCategories.ToList().SingleOrDefault(x => x.externalCode != null && x.externalCode.Equals(menu.Id.ToStringEmptyWhenDefault()));

                //Se não encontrar a categoria, significa que não há nenhuma categoria que bata com o Id do cardapio
                if (categoriaIfood == null)
                {
                    //Cria a categoria se a mesma não estiver cadastrada
                    await apiIfoodService.CategoryService.CriarNovaCategoria(ifoodCatalog, new NewCategory
                    {
                        status = "AVAILABLE",
                        template = "DEFAULT",
                        availability = new Availability
                        {
                            timeRanges = new RangeTimes[]
                            {
                                new RangeTimes 
                                { 
                                    // Together with the 00:00 to 23:59 range, this makes a new
                                    // category available at any hour on every day the helper
                                    // returns.
                                    dayOfWeek = TratarDiasDaSemanaParaIfood.AdicionarTodosOsDiasDaSemana(), 
                                    endTime = "23:59" , 
                                    startTime = "00:00"
                                }
                            }
                        },
                        name = menu.Nome,
                        externalCode = menu.Id.ToStringEmptyWhenDefault()
                    });
                }

                //Recupera a categoria novamente para ter o id da mesma
                ifoodCategories = await PegarTodasAsCategoriasDoMerchant(ifoodCatalog);
                // The created category's id and items come only from a new listing, because the
                // result of CriarNovaCategoria is not kept.
                categoriaIfood = ifoodCategories.ToList().SingleOrDefault(x => x.externalCode != null && x.externalCode.Equals(menu.Id.ToStringEmptyWhenDefault()));

                //Itera as categorias
                foreach (var categoryItem in categoriaIfood.items)
                {
                    // Each item of the category is used as a key to fetch its product page, and
                    // only page.contents is searched below.
                    var page = await apiIfoodService.ProductService.ListarTodosOsProdutosPorId(ifoodCatalog, categoryItem.id);
                    // The company's full product list is loaded again for each category item and
                    // is used to resolve the internal product behind each menu item.
                    var produtosEmpresa = await _produtoEmpresaService.GetAll();

                    // Only menu items whose product already appears on the iFood page are touched.
                    // Items with no iFood product are skipped, and no products are created here.
                    foreach (var itemMenuRapido in menu.ItensMenus)
                    {
                        // Gives null when the menu item's reference matches no company product,
                        // and throws if more than one matches.
                        var p = produtosEmpresa.Where(x => x.Id.Equals(itemMenuRapido.ProdutoEmpresaReferencia)).SingleOrDefault();
                        // Matches on ToString() of the reference, not ToStringEmptyWhenDefault. If
                        // several products share the code, FirstOrDefault takes the first.
                        var produto = page.contents.Where(x => x.externalCode != null && x.externalCode.Equals(itemMenuRapido.ProdutoEmpresaReferencia.ToString())).FirstOrDefault();

                        //Se o produto estiver contido no cardapio do ifood, verifica se o mesmo esta ativado
                        //Caso o usuário tenha desativado no Zenrizo, o mesmo tem que ficar desativado no ifood
                        if (produto != null)
                            await StatusDisponibilidadeProduto(ifoodCatalog, produto, p, menu, itemMenuRapido);
                    }
                }
            }
        }
        #endregion
    }
}
