/*
 * Declares one asynchronous query that returns the full sequence of shift conversion records.
 */
using TalriBex.Framework.Models.Turnos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ITurnoAppService
    {
        Task<IEnumerable<TurnoConversao>> ObterListaDeTurnos();
    }
}
