/*
 * Contract for asynchronously loading a sequence of PlanoConta records; its single method takes no
 * parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IPlanoContaService
    {
        Task<IEnumerable<PlanoConta>> ObterListaDePlanosContas();
    }
}
