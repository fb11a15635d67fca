/*
 * Builds the brand list from the loaded products. All products are fetched through
 * IProdutoService, IMarcaService.ObterListaMarcas derives the brands from them, and
 * MarcaProjection converts the result to MarcaConversao objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Marcas;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.FrameworkSic.Services
{
    public class MarcaAppService : IMarcaAppService
    {
        private readonly IProdutoService _produtoService;
        private readonly IMarcaService _marcaService;

        /// <summary>
        /// Unity matches constructor parameters by type, so the parameter order here does not
        /// affect resolution.
        /// </summary>
        public MarcaAppService(IMarcaService marcaService, IProdutoService produtoService)
        {
            _marcaService = marcaService;
            _produtoService = produtoService;
        }

        public async Task<IEnumerable<MarcaConversao>> ObterListaMarcas()
        {
            var produtos = await _produtoService.ObterProdutos();

            return MarcaProjection.ProjectModelAsConversao(_marcaService.ObterListaMarcas(produtos));
        }
    }
}
