/*
 * Fetches the list from ICentroCustoService and converts it into CentroCustoConversao objects for
 * callers of ICentroCustoAppService.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkAdmG4.Projections.PagamentosRecebimentos;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkAdmG4.Services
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
            // Awaiting first means the projection only sees a completed result, and a fault in the
            // service call surfaces here before any conversion.
            var result = await _centroCustoService.ObterListaDeCentrosDeCusto();

            return CentroCustoProjection.ProjectListModelAsConversao(result);
        }
    }
}
