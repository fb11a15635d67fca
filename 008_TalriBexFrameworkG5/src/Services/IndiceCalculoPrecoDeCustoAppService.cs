/*
 * Exposes cost-price calculation indices in conversion form: it awaits the injected service's list
 * and maps it with IndiceCalculoPrecoCustoProjection into IndiceCalculoPrecoCustoConversao
 * objects. The constructor-supplied service is its only state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoCusto;
using TalriBex.FrameworkG5.Projections.IndicesCalculosPrecoCusto;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class IndiceCalculoPrecoDeCustoAppService : IIndiceCalculoPrecoDeCustoAppService
    {
        private readonly IIndiceCalculoPrecoDeCustoService _indiceCalculoPrecoDeCustoService;

        public IndiceCalculoPrecoDeCustoAppService(IIndiceCalculoPrecoDeCustoService indiceCalculoPrecoDeCustoService)
        {
            _indiceCalculoPrecoDeCustoService = indiceCalculoPrecoDeCustoService;
        }

        public async Task<IEnumerable<IndiceCalculoPrecoCustoConversao>> ObterListaDeIndicesCalculoPrecoDeCusto()
        {
            // The service method's name carries an extra De compared with this method's own name,
            // so a rename on either side must target the right interface.
            var indices = await _indiceCalculoPrecoDeCustoService.ObterListaDeIndicesDeCalculoPrecoDeCusto();

            var indicesProjetados = IndiceCalculoPrecoCustoProjection.ProjectListModelAsConversao(indices);

            return indicesProjetados;
        }
    }
}
