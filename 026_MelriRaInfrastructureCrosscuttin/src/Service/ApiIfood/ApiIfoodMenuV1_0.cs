/*
 * Groups version 1.0 menu calls into six nested classes, one per property, each keeping the
 * ApiIfood given to the constructor. Each call builds its path from the merchant base that Loja
 * returns and hands method, path and body to EnviarCaminhoAsync, which adds the access token when
 * there is one. Only GetCatalogAsync goes through GetAsync with request objects. The classes hold
 * no state beyond that shared client.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood
{
    /// <summary>
    /// Version 1.0 of the menu calls, grouped by what they read or write; every call names the
    /// merchant.
    /// </summary>
    public class ApiIfoodMenuV1_0
    {
        /// <summary>
        /// All six groups get the same ApiIfood, so credentials renewed during any call are the
        /// ones every later call uses.
        /// </summary>
        public ApiIfoodMenuV1_0(ApiIfood api)
        {
            MerchantsRead = new LeituraLoja(api);
            MerchantsWrite = new EscritaLoja(api);
            CategoriesWrite = new EscritaCategorias(api);
            ItemsWrite = new EscritaItens(api);
            OptionGroupsRead = new LeituraGruposOpcoes(api);
            OptionGroupsWrite = new EscritaGruposOpcoes(api);
        }

        public LeituraLoja MerchantsRead { get; }

        public EscritaLoja MerchantsWrite { get; }

        public EscritaCategorias CategoriesWrite { get; }

        public EscritaItens ItemsWrite { get; }

        public LeituraGruposOpcoes OptionGroupsRead { get; }

        public EscritaGruposOpcoes OptionGroupsWrite { get; }

        /// <summary>
        /// The merchant id goes into the path as given; a null id leaves an empty segment, as in
        /// merchants//categories.
        /// </summary>
        private static string Loja(string merchantId)
        {
            return $"catalog/v1.0/merchants/{merchantId}";
        }

        public class LeituraLoja
        {
            private readonly ApiIfood _api;

            public LeituraLoja(ApiIfood api)
            {
                _api = api;
            }

            /// <summary>
            /// The merchant's delivery catalog (context DEFAULT, or the first one) with its
            /// categories; null when the merchant has no catalog.
            /// </summary>
            public async Task<Catalog> GetCatalogAsync(string merchantId)
            {
                // GetAsync runs with its default of one try, so a server error is thrown at once
                // rather than retried.
                var catalogos = await _api.GetAsync<ListCatalogs, List<Catalog>>(ListCatalogs.Criar().ComMerchantId(merchantId)).ConfigureAwait(false);
                // Takes the catalog whose ClientContext equals "DEFAULT" exactly, else the first
                // one. Contexts ["A", "DEFAULT"] give the second and ["A", "B"] give the first. A
                // null or empty list leaves catalogo null.
                var catalogo = catalogos?.FirstOrDefault(c => c.ClientContext == "DEFAULT") ?? catalogos?.FirstOrDefault();

                if (catalogo == null)
                    return null;

                // A second request, made only when a catalog was found, replaces the categories
                // the list came with. A null answer becomes an empty list, so these are never
                // null.
                catalogo.categories = await _api.GetAsync<ListCategories, List<Category>>(ListCategories.Criar().ComMerchantId(merchantId).ComCatalogId(catalogo.catalogId)).ConfigureAwait(false)
                                      ?? new List<Category>();

                return catalogo;
            }
        }

        public class EscritaLoja
        {
            private readonly ApiIfood _api;

            public EscritaLoja(ApiIfood api)
            {
                _api = api;
            }

            public Task<Category> CreateCategoryAsync(string merchantId, Category category)
            {
                // Posts under the merchant, unlike ApiIfood.CreateCategory, which posts under a
                // catalog id.
                return _api.EnviarCaminhoAsync<Category>(HttpMethod.Post, Loja(merchantId) + "/categories", category);
            }
        }

        public class EscritaCategorias
        {
            private readonly ApiIfood _api;

            public EscritaCategorias(ApiIfood api)
            {
                _api = api;
            }

            /// <summary>
            /// Asks the API to rebuild a category after its items changed.
            /// </summary>
            public Task RebuildByCategoryAsync(string merchantId, string categoryId)
            {
                // Sends an empty object rather than null because EnviarCaminhoAsync sends no
                // content at all for a null body.
                return _api.EnviarCaminhoAsync<string>(HttpMethod.Post, $"{Loja(merchantId)}/categories/{categoryId}/rebuild", new { });
            }

            public Task<Category> UpdateAllAsync(string merchantId, string categoryId, Category category)
            {
                // The category id in the path comes from categoryId, not from the object; the
                // whole Category is the PUT body.
                return _api.EnviarCaminhoAsync<Category>(HttpMethod.Put, $"{Loja(merchantId)}/categories/{categoryId}", category);
            }

            /// <summary>
            /// Makes a product available again in a category, under the item's external code.
            /// </summary>
            public Task UpdateAvailabilityAsync(string merchantId, string categoryId, string productId, string externalCode)
            {
                // nameof gives the enum member's name as text, so the body always says "AVAILABLE"
                // whatever the serializer does with enums. This method cannot set any other
                // status.
                var corpo = new { externalCode, status = nameof(Classes.Base.Status.AVAILABLE) };

                return _api.EnviarCaminhoAsync<string>(ClienteApiJson.Patch, $"{Loja(merchantId)}/categories/{categoryId}/products/{productId}", corpo);
            }

            /// <summary>
            /// Puts a product in a category as an item, with the product's code, price and status.
            /// </summary>
            public Task<Item> CreateItemAsync(string merchantId, string categoryId, Product product)
            {
                // Only these four product properties go in the body, under their own names; every
                // other field of the product is left out.
                var corpo = new { product.externalCode, product.status, product.price, product.index };

                // The path segment is product.id, so the product needs its id set before this
                // call.
                return _api.EnviarCaminhoAsync<Item>(HttpMethod.Post, $"{Loja(merchantId)}/categories/{categoryId}/products/{product.id}", corpo);
            }
        }

        public class EscritaItens
        {
            private readonly ApiIfood _api;

            public EscritaItens(ApiIfood api)
            {
                _api = api;
            }

            public Task<Product> CreateProductAsync(string merchantId, Product product)
            {
                return _api.EnviarCaminhoAsync<Product>(HttpMethod.Post, Loja(merchantId) + "/products", product);
            }
        }

        public class LeituraGruposOpcoes
        {
            private readonly ApiIfood _api;

            public LeituraGruposOpcoes(ApiIfood api)
            {
                _api = api;
            }

            public Task<OptionGroup> GetOptionGroupAsync(string merchantId, string optionGroupId)
            {
                return _api.EnviarCaminhoAsync<OptionGroup>(HttpMethod.Get, $"{Loja(merchantId)}/optionGroups/{optionGroupId}", null);
            }
        }

        public class EscritaGruposOpcoes
        {
            private readonly ApiIfood _api;

            public EscritaGruposOpcoes(ApiIfood api)
            {
                _api = api;
            }

            public Task<OptionGroup> AddOptionGroupAsync(string merchantId, OptionGroup optionGroup)
            {
                return _api.EnviarCaminhoAsync<OptionGroup>(HttpMethod.Post, Loja(merchantId) + "/optionGroups", optionGroup);
            }

            public Task<OptionGroup> UpdateAll(string merchantId, OptionGroup optionGroup)
            {
                // The path id comes from optionGroup.id, so the group must carry its id; the whole
                // group is the PUT body.
                return _api.EnviarCaminhoAsync<OptionGroup>(HttpMethod.Put, $"{Loja(merchantId)}/optionGroups/{optionGroup.id}", optionGroup);
            }

            /// <summary>
            /// Takes an item out of an option group.
            /// </summary>
            public Task UnlinkItemOptionGroupAsync(string merchantId, string optionGroupId, string itemId)
            {
                // No body is sent. The answer is read as text and dropped, since the method
                // returns a plain Task.
                return _api.EnviarCaminhoAsync<string>(HttpMethod.Delete, $"{Loja(merchantId)}/optionGroups/{optionGroupId}/products/{itemId}", null);
            }
        }
    }
}
