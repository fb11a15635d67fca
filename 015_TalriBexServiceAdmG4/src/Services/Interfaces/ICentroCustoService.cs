/*
 * Asynchronous contract that loads the full list of cost centers.
 */
using TalriBex.ServiceAdmG4.Objects.CentroCustos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface ICentroCustoService
    {
        Task<IEnumerable<CentroCusto>> ObterListaDeCentrosDeCusto();
    }
}
