/*
 * Loads units of measure from the injected service and projects them into a single
 * UnidadeMedidaListaConversao object rather than a sequence of items.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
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
            var unidadesMedida = await _unidadeMedidaService.ObterListaDeUnidadesDeMedida();

            // The extension from the Projections namespace builds one list object from the whole
            // service result.
            return unidadesMedida.ProjectListModelAsConversao();
        }
    }
}
