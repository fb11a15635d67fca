/*
 * Declares an asynchronous call that returns a sequence of JornadaConversao items.
 */
using TalriBex.Framework.Models.Jornadas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IJornadaAppService
    {
        Task<IEnumerable<JornadaConversao>> ObterListaDeJornadas();
    }
}
