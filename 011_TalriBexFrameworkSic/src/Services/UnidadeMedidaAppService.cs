/*
 * Loads products, derives their units of measure, and returns those units wrapped in a
 * UnidadeMedidaListaConversao.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Services.Interfaces;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSic.Services
{
    public class UnidadeMedidaAppService : IUnidadeMedidaAppService
    {
        private readonly IProdutoService _produtoService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;

        public UnidadeMedidaAppService(IProdutoService produtoService, IUnidadeMedidaService unidadeMedidaService)
        {
            _produtoService = produtoService;
            _unidadeMedidaService = unidadeMedidaService;
        }

        /// <summary>
        /// The units come from the products already loaded, so ObterProdutos is awaited before the
        /// synchronous unit lookup. The wrapper's list may contain nulls for units whose conversion
        /// failed.
        /// </summary>
        public async Task<UnidadeMedidaListaConversao> ObterListaDeUnidadesDeMedida()
        {
            var produtos = await _produtoService.ObterProdutos();
            var unidadesMedida = _unidadeMedidaService.ObterListaUnidadeMedida(produtos);

            return unidadesMedida.ProjectListModelAsUnidadeMedidaConversao();
        }
    }
}
