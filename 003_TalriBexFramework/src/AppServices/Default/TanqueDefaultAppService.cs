/*
 * Implements ITanqueAppService by wrapping an empty TanqueConversao sequence in a completed task,
 * so any await on it returns immediately.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Tanques;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class TanqueDefaultAppService : ITanqueAppService
    {
        public Task<IEnumerable<TanqueConversao>> ObterListaDeTanques()
        {
            return Task.FromResult(Enumerable.Empty<TanqueConversao>());
        }
    }
}
