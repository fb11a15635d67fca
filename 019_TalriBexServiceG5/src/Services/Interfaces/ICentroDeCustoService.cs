/*
 * Contract for a service that asynchronously returns the list of CentroDeCusto entries.
 */
namespace TalriBex.ServiceG5.Services.Interfaces
{
    using TalriBex.ServiceG5.Objects.CentrosCusto;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ICentroDeCustoService
    {
        Task<IEnumerable<CentroDeCusto>> ObterListaDeCentroDeCustos();
    }
}
