/*
 * Lists and creates catalogs through the ApiIfood it wraps, which holds the access token. Both
 * calls hand method, path and body to EnviarCaminhoAsync.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood
{
    /// <summary>
    /// The catalogs the access token reaches: read them all, create one.
    /// </summary>
    public class ApiIfoodCatalogo
    {
        private readonly ApiIfood _api;

        public ApiIfoodCatalogo(ApiIfood api)
        {
            _api = api;
        }

        public async Task<List<Catalog>> Obter()
        {
            // A null answer becomes an empty list, so callers can loop over the result without a
            // null check.
            return await _api.EnviarCaminhoAsync<List<Catalog>>(HttpMethod.Get, "catalog/v1.0/catalogs", null).ConfigureAwait(false) ?? new List<Catalog>();
        }

        public Task<Catalog> Criar(Catalog catalog)
        {
            return _api.EnviarCaminhoAsync<Catalog>(HttpMethod.Post, "catalog/v1.0/catalogs", catalog);
        }
    }
}
