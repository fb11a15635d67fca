/*
 * Creates iFood menu categories for quick menus inside a catalog and keeps an existing category's
 * name in step with its menu, through the shared iFood client. A new category is built with a
 * fluent builder, posted, and the API's response returned. The ensure step first tries an update
 * using the menu description as the name; on an iFood conflict it logs and repeats the update with
 * the category's current name.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Exceptions;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        #region Categories

        public async Task<Category> AddMenuRapidoCategory(MenuRapido menu, Catalog catalog)
        {
            // The menu Id is sent as the external code and its order as the index, tying the
            // category back to its menu.
            CreateCategory categoriaCriar = CreateCategory.Criar()
               .ComMerchantId(GetMerchantId())
               .ComCatalogId(catalog.catalogId)
               .ComExternalCode(menu.Id.ToStringEmptyWhenDefault())
               .ComIndex(menu.ObterOrdem())
               .ComName(menu.Descricao)
               .ComStatus("AVAILABLE")
               .ComTemplate("DEFAULT");

            Category category = null;
            category = await _apiIfoodClient.PostAsync<CreateCategory, Category>(categoriaCriar);

            return category;
        }

        public async Task EnsureSingleMenuRapidoCategory(MenuRapido menu, Catalog catalog, Category category)
        {
            try
            {
                await this.UpdateMenuRapidoCategory(menu, catalog, category, menu.Descricao);

            }
            catch (ExceptionIfoodConflict exceptionIfoodConflict)
            {
                LoggerFactory.CreateLog().LogInfo("Ifood EnviarMenus: menu {0} mantido com o nome {1} no catálogo {2}: {3}", menu.Descricao, category.name, catalog.catalogId, exceptionIfoodConflict.Message);
                // A second conflict here is not caught and reaches the caller.
                await this.UpdateMenuRapidoCategory(menu, catalog, category, category.name);
            }
        }

        #endregion
    }
}
