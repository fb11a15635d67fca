/*
 * Contract for asynchronously loading a sequence of CentroCusto records; its single method takes
 * no filter parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface ICentroCustoService
    {
        Task<IEnumerable<CentroCusto>> ObterListaDeCentrosDeCusto();
    }
}
