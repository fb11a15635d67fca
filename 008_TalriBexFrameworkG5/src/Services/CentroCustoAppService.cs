/*
 * Reads the centro de custo list from the service layer and hands it to CentroCustoProjection,
 * returning CentroCustoConversao models to callers of ICentroCustoAppService.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkG5.Projections.PagamentosRecebimentos;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class CentroCustoAppService : ICentroCustoAppService
    {
        private readonly ICentroDeCustoService _centroDeCustoService;

        public CentroCustoAppService(ICentroDeCustoService centroDeCustoService)
        {
            _centroDeCustoService = centroDeCustoService;
        }

        /// <summary>
        /// The service call completes before projection starts, so a failure in either step
        /// surfaces through the returned task and nothing partial is returned.
        /// </summary>
        public async Task<IEnumerable<CentroCustoConversao>> ObterListaDeCentrosDeCusto()
        {
            var centrosCusto = await _centroDeCustoService.ObterListaDeCentroDeCustos();

            return CentroCustoProjection.ProjectListModelAsConversao(centrosCusto);
        }
    }
}
