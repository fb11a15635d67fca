/*
 * Contract for asynchronously fetching the list of tanks as Tanque records.
 */
using TalriBex.ServiceG5.Objects.TanquesBombas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITanqueService
    {
        Task<IEnumerable<Tanque>> ObterListaDeTanques();
    }
}
