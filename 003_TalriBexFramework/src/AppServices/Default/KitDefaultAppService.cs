/*
 * Satisfies IKitAppService by returning an empty KitConversao sequence in a finished task, so
 * awaiting code resumes at once with nothing to enumerate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Kits;

namespace TalriBex.Framework.AppServices.Default
{
    public class KitDefaultAppService : IKitAppService
    {
        public Task<IEnumerable<KitConversao>> ObterListaDeKits()
        {
            return Task.FromResult(Enumerable.Empty<KitConversao>());
        }
    }
}
