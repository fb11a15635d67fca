/*
 * Satisfies IPlanoContaAppService with a finished task carrying an empty PlanoContaConversao
 * sequence, so awaiting code resumes immediately and finds nothing to enumerate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.AppServices.Default
{
    public class PlanoContaDefaultAppService : IPlanoContaAppService
    {
        public Task<IEnumerable<PlanoContaConversao>> ObterListaDePlanoDeContas()
        {
            return Task.FromResult(Enumerable.Empty<PlanoContaConversao>());
        }
    }
}
