/*
 * Contract for asynchronously fetching the chart of accounts as PlanoDeConta records.
 */
using TalriBex.ServiceG5.Objects.PlanosConta;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IPlanoDeContaService
    {
        Task<IEnumerable<PlanoDeConta>> ObterListaDePlanosDeContas();
    }
}
