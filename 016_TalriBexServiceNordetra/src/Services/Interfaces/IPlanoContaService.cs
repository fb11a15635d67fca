/*
 * Contract for asynchronously fetching account plans, which the payables and receivables service
 * takes as an argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Objects.Pessoas;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
    public interface IPlanoContaService
    {
        Task<IEnumerable<PlanoConta>> ObterListaDePlanosContas();
    }
}
