/*
 * Exposes the chart of accounts as conversion models: it awaits the injected plan-of-accounts
 * service and projects its result through PlanoContaProjection, which returns a materialized list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkNordetra.Projections;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.FrameworkNordetra.Services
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
            var planosContas = await _planoContaService.ObterListaDePlanosContas();
            // Projection runs after the await, so any mapping error surfaces in the returned task.
            return planosContas.ProjectListModelAsConversao();
        }
    }
}
