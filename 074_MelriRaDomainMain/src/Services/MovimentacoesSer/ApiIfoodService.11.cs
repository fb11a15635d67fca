/*
 * Creates and updates iFood menu categories from a local Cardapio within a given Catalog, calling
 * PostAsync and PutAsync on PKHwukbIPI. Creation posts a new category with the cardapio's
 * description as its name. An update puts the category by its iFood id, and if that raises a
 * conflict, it sends the update again under the category's current name. Both paths send the
 * merchant id from GetMerchantId and the cardapio's order as the index.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using System;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        #region Integração com o Ifood
        #region Cardapio
        public async Task<Category> CriarCategoriaIfood(Cardapio cardapio, Catalog catalog)
        {
            // The external code is the cardapio id as rendered by
            // HelperObjectId.ToStringEmptyWhenDefault; status and template are fixed at AVAILABLE
            // and DEFAULT.
            var categoryResult = await PKHwukbIPI.PostAsync<CreateCategory, Category>(CreateCategory.Criar()
                .ComMerchantId(GetMerchantId())
                .ComCatalogId(catalog.catalogId)
                .ComExternalCode(HelperObjectId.ToStringEmptyWhenDefault(cardapio.Id))
                .ComIndex(cardapio.ObterOrdem())
                .ComName(cardapio.Descricao)
                .ComStatus("AVAILABLE")
                .ComTemplate("DEFAULT"));

            // Task.FromResult wraps the already awaited category, so this returns the posted
            // result unchanged.
            return await Task.FromResult(categoryResult);
        }

        public async Task AtualizarCategoriaIfood(
            Cardapio cardapio,
            Catalog catalog,
            Category category)
        {
            try
            {
                await AtualizarCategoriaIfoodComNome(cardapio, catalog, category, cardapio.Descricao);
            }
            catch (ExceptionIfoodConflict ex)
            {
                LoggerFactory.CreateLog().LogInfo("Ifood EnviarCardapios: cardapio {0} mantido com o nome {1} no catálogo {2}: {3}", cardapio.Descricao, category.name, catalog.catalogId, ex.Message);
                // The retry still sends the cardapio's order, so the index is updated even when
                // the name is kept; a conflict on this second call is not caught here.
                await AtualizarCategoriaIfoodComNome(cardapio, catalog, category, category.name);
            }
        }

        public async Task<Category> AtualizarCategoriaIfoodComNome(
            Cardapio cardapio,
            Catalog catalog,
            Category category,
            string nome)
        {
            // Unlike creation, the external code here is the name passed in, not the cardapio id.
            CreateCategory dadosAtualizarCategoria = CreateCategory.Criar()
                .ComName(nome)
                .ComTemplate("DEFAULT")
                .ComStatus("AVAILABLE")
                .ComExternalCode(nome)
                .ComIndex(cardapio.ObterOrdem())
                .ComCatalogId(catalog.catalogId)
                .ComMerchantId(GetMerchantId());

            var categoryResult = await PKHwukbIPI.PutAsync(category.id, dadosAtualizarCategoria);
            return await Task.FromResult(categoryResult);
        }
        #endregion
        #endregion
    }
}
