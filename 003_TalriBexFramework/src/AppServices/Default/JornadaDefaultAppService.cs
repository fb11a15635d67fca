/*
 * Implements IJornadaAppService through an async method that awaits an already-completed task, so
 * it finishes synchronously and always returns an empty JornadaConversao sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Jornadas;

namespace TalriBex.Framework.AppServices.Default
{
    public class JornadaDefaultAppService : IJornadaAppService
    {
        public async Task<IEnumerable<JornadaConversao>> ObterListaDeJornadas()
        {
            return await Task.FromResult(Enumerable.Empty<JornadaConversao>());
        }
    }
}
