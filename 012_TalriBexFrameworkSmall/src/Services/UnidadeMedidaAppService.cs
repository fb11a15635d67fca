/*
 * Application service that loads units of measure through the unit service and projects them into
 * one list object.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.FrameworkSmall.Projections;
using TalriBex.IxdeTor.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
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
            var medidas = await _unidadeMedidaService.ObterListaDeUnidadesMedidas();

            // Returns a single UnidadeMedidaListaConversao that wraps the units, not a sequence as
            // the other services do.
            return medidas.ProjectListModelAsConversao();
        }
    }
}
