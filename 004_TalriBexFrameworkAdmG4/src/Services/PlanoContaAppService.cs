/*
 * Reads the list from IPlanoContaService.ObterListaDePlanosContas and returns it mapped to
 * PlanoContaConversao items by PlanoContaProjection, a type from the PagamentosRecebimentos
 * projection namespace.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections.PagamentosRecebimentos;

namespace TalriBex.FrameworkAdmG4.Services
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
            // Nothing is filtered here: every record the service returns goes straight to the
            // projection.
            var planoDeContas = await _planoContaService.ObterListaDePlanosContas();
            return PlanoContaProjection.ProjectListModelAsConversao(planoDeContas);
        }
    }
}
