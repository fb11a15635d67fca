/*
 * Asynchronous contract that loads the list of kits.
 */
using TalriBex.ServiceAdmG4.Objects.Kit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IKitService
    {
        Task<IEnumerable<Kits>> ObterListaDeKits();
    }
}
