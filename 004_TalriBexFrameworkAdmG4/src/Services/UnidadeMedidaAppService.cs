/*
 * Reads units of measure from IUnidadeMedidaService and returns them as one
 * UnidadeMedidaListaConversao object rather than a sequence.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class UnidadeMedidaAppService : IUnidadeMedidaAppService
    {
        private readonly IUnidadeMedidaService _unidadeMedidaService;

        public UnidadeMedidaAppService(IUnidadeMedidaService unidadeMedidaService)
        {
            _unidadeMedidaService = unidadeMedidaService;
        }

        public async Task<UnidadeMedidaListaConversao> ObterListaDeUnidadesDeMedida()
        {
            var unidadesDeMedida = await _unidadeMedidaService.ObterListaDeUnidadesMedidas();

            // The projection wraps the whole awaited list in a single container object. This is
            // why the return type differs from the other app services' enumerable results.
            return UnidadeMedidaProjection.ProjectListModelAsConversao(unidadesDeMedida);
        }
    }
}
