/*
 * Fetches the units of measure and converts them with the projection extension. The result is a
 * single list object, UnidadeMedidaListaConversao, not a sequence of items.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.FrameworkRalnora.Projections;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class UnidadeMedidaAppService : IUnidadeMedidaAppService
    {
        private readonly IUnidadeMedidaService _unidadeMedidaService;

        public UnidadeMedidaAppService(IUnidadeMedidaService unidadeMedidaService)
        {
            _unidadeMedidaService = unidadeMedidaService;
        }

        /// <summary>
        /// Returns one container object, so callers read the units through
        /// UnidadeMedidaListaConversao rather than enumerating directly.
        /// </summary>
        public async Task<UnidadeMedidaListaConversao> ObterListaDeUnidadesDeMedida()
        {
            var unidadesMedida = await _unidadeMedidaService.ObterListaDeUnidadesDeMedida();

            return unidadesMedida.ProjectListModelAsConversao();
        }
    }
}
