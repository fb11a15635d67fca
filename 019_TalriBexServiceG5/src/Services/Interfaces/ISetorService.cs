/*
 * Contract for asynchronously fetching the list of sectors as Setor records.
 */
using TalriBex.ServiceG5.Objects.Setores;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ISetorService
    {
        Task<IEnumerable<Setor>> ObterListaSetores();
    }
}
