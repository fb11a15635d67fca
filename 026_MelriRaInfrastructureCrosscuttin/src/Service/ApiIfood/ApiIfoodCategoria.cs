/*
 * Category calls of an ApiIfood instance. Criar passes straight to CreateCategory, which posts
 * under the given catalog id and reads back the created Category.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood
{
    /// <summary>
    /// Categories of the catalogs the access token reaches.
    /// </summary>
    public class ApiIfoodCategoria
    {
        private readonly ApiIfood _api;

        public ApiIfoodCategoria(ApiIfood api)
        {
            _api = api;
        }

        public Task<Category> Criar(Category category, string catalogId)
        {
            return _api.CreateCategory(category, catalogId);
        }
    }
}
