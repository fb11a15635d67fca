/*
 * Returns the CentroCusto list to the application layer. It awaits the injected
 * ICentroCustoService and converts the result into CentroCustoConversao objects through
 * CentroCustoProjection.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkRalnora.Projections;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class CentroCustoAppService : ICentroCustoAppService
    {
        private readonly ICentroCustoService _centroCustoService;

        public CentroCustoAppService(ICentroCustoService centroCustoService)
        {
            _centroCustoService = centroCustoService;
        }

        public async Task<IEnumerable<CentroCustoConversao>> ObterListaDeCentrosDeCusto()
        {
            var centroCusto = await _centroCustoService.ObterListaDeCentrosDeCusto();

            // The service result goes straight to the projection with no filtering or null check
            // here. The returned sequence reflects exactly what the service produced.
            return CentroCustoProjection.ProjectListModelAsConversao(centroCusto);
        }
    }
}
