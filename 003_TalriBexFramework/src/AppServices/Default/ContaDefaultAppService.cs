/*
 * Implements IContaAppService by returning an empty ContaConversao sequence inside an
 * already-completed task, so callers awaiting it continue at once with nothing to process.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.AppServices.Default
{
    public class ContaDefaultAppService : IContaAppService
    {
        public Task<IEnumerable<ContaConversao>> ObterListaDeContas()
        {
            return Task.FromResult(Enumerable.Empty<ContaConversao>());
        }
    }
}
