/*
 * Asynchronous contract that loads the list of CFOP records.
 */
using TalriBex.ServiceAdmG4.Objects.Cfops;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface ICfopService
    {
        Task<IEnumerable<Cfop>> ObterListaDeCfops();
    }
}
