/*
 * Contract for asynchronously fetching the Rz registers list as RegistroR records.
 */
using TalriBex.ServiceG5.Objects.RegistrosRz;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IRegistroRzService
    {
        Task<IEnumerable<RegistroR>> ObterListaRegistrosRz();
    }
}
