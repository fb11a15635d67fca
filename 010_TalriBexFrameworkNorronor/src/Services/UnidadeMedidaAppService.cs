/*
 * Serves the unit-of-measure list by fetching units from the unit service and projecting them into
 * a single list conversion, without loading stock records.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Exceptions;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.FrameworkNorronor.Projections;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.FrameworkNorronor.Services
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
            var unidadesMedidasModel = await _unidadeMedidaService.ObterListaDeUnidadesMedidas();
            // The units pass straight to the projection here, unlike in the product list build,
            // where they are first keyed by upper-cased Descricao.
            return UnidadeMedidaProjection.ProjectListModelAsConversao(unidadesMedidasModel);
        }
    }
}
