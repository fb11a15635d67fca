/*
 * Wraps the shared client for product calls. Reading goes through the generic path sender to the
 * catalog products path, and updating hands the product to the client's own update call.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood
{
    /// <summary>
    /// The products the access token reaches: read them all, replace one by its id.
    /// </summary>
    public class ApiIfoodProduto
    {
        private readonly ApiIfood _api;

        public ApiIfoodProduto(ApiIfood api)
        {
            _api = api;
        }

        public async Task<Page<Product>> Obter()
        {
            // A null answer becomes an empty page, so Obter never returns null to its callers.
            return await _api.EnviarCaminhoAsync<Page<Product>>(HttpMethod.Get, "catalog/v1.0/products", null).ConfigureAwait(false) ?? new Page<Product>();
        }

        public Task<Product> AtualizarPorId(Product product)
        {
            return _api.UpdateProduct(product);
        }
    }
}
