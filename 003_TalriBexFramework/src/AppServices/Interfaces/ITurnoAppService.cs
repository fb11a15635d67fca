/*
 * Declares an asynchronous call returning a TurnoConversao sequence; the default here returns an
 * empty one.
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
