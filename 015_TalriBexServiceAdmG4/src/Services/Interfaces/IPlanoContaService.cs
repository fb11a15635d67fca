/*
 * Asynchronous contract that loads the list of chart-of-account entries.
 */
using TalriBex.ServiceAdmG4.Objects.PlanoContas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IPlanoContaService
    {
        Task<IEnumerable<PlanoConta>> ObterListaDePlanosContas();
    }
}
