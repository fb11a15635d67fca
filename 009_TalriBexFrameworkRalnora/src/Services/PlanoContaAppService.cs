/*
 * Fetches the chart of accounts from its service and returns it converted into the conversion
 * model by the projection.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkRalnora.Projections;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class PlanoContaAppService : IPlanoContaAppService
    {
        private readonly IPlanoContaService _planoContaService;

        public PlanoContaAppService(IPlanoContaService planoContaService)
        {
            _planoContaService = planoContaService;
        }

        public async Task<IEnumerable<PlanoContaConversao>> ObterListaDePlanoDeContas()
        {
            // Nothing is filtered or sorted here, so any ordering comes from the service or the
            // projection.
            var planosContas = await _planoContaService.ObterListaDePlanosContas();

            return PlanoContaProjection.ProjectListModelAsConversao(planosContas);
        }
    }
}
