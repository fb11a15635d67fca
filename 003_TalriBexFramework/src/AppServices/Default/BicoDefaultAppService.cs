/*
 * Satisfies IBicoAppService by handing back an already-completed task holding an empty
 * BicoConversao sequence, so anything iterating the result sees zero items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Bicos;

namespace TalriBex.Framework.AppServices.Default
{
    public class BicoDefaultAppService : IBicoAppService
    {
        public Task<IEnumerable<BicoConversao>> ObterListaDeBicos()
        {
            return Task.FromResult(Enumerable.Empty<BicoConversao>());
        }
    }
}
