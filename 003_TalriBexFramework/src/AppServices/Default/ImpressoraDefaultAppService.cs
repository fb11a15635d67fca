/*
 * Implements IImpressoraAppService by returning an empty ImpressoraConversao sequence inside a
 * finished task, so every call completes at once and iteration yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Impressoras;

namespace TalriBex.Framework.AppServices.Default
{
    public class ImpressoraDefaultAppService : IImpressoraAppService
    {
        public Task<IEnumerable<ImpressoraConversao>> ObterListaDeImpressoras()
        {
            return Task.FromResult(Enumerable.Empty<ImpressoraConversao>());
        }
    }
}
