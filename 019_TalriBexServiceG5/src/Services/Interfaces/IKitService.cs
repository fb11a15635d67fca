/*
 * Contract for asynchronously fetching the list of kits as Kit records.
 */
using TalriBex.ServiceG5.Objects.Kits;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IKitService
    {
        Task<IEnumerable<Kit>> ObterListaKits();
    }
}
