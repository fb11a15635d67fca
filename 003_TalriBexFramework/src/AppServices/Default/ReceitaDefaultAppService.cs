/*
 * Implements IReceitaAppService by returning an already-completed task that holds an empty
 * ReceitaConversao sequence, so a caller that enumerates it gets zero items.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Snpgcs;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class ReceitaDefaultAppService : IReceitaAppService
    {
        public Task<IEnumerable<ReceitaConversao>> ObterListaDeReceitas()
        {
            return Task.FromResult(Enumerable.Empty<ReceitaConversao>());
        }
    }
}
