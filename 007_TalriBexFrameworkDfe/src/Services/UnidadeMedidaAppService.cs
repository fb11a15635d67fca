/*
 * Fetches units of measure from their service and wraps them with UnidadeMedidaProjection in a
 * single UnidadeMedidaListaConversao object.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.FrameworkDfe.Projections;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class UnidadeMedidaAppService : IUnidadeMedidaAppService
    {
        private readonly IUnidadeMedidaService _unidadeMedidaService;

        public UnidadeMedidaAppService(IUnidadeMedidaService unidadeMedidaService)
        {
            _unidadeMedidaService = unidadeMedidaService;
        }

        /// <summary>
        /// Unlike the other app services, this one returns one list container instead of an
        /// IEnumerable of conversion items.
        /// </summary>
        public async Task<UnidadeMedidaListaConversao> ObterListaDeUnidadesDeMedida()
        {
            var unidadesDeMedida = await _unidadeMedidaService.ObterListaDeUnidadesDeMedida();
            return UnidadeMedidaProjection.ProjectListModelAsConversao(unidadesDeMedida);
        }
    }
}
