/*
 * Implements ITurnoAppService so that ObterListaDeTurnos always yields an empty TurnoConversao
 * sequence.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Turnos;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class TurnoDefaultAppService : ITurnoAppService
    {
        public async Task<IEnumerable<TurnoConversao>> ObterListaDeTurnos()
        {
            // Awaiting a task that is already complete continues without waiting, so this async
            // method still returns a finished task, matching its siblings that skip async.
            return await Task.FromResult(Enumerable.Empty<TurnoConversao>());
        }
    }
}
