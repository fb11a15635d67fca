/*
 * Implements ITributacaoFederalAppService: ObterListaDeTributacoesFederais returns a completed
 * task with an empty TributacaoFederalConversao sequence, so awaiting it yields zero items at
 * once.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class TributacaoFederalDefaultAppService : ITributacaoFederalAppService
    {
        public Task<IEnumerable<TributacaoFederalConversao>> ObterListaDeTributacoesFederais()
        {
            return Task.FromResult(Enumerable.Empty<TributacaoFederalConversao>());
        }
    }
}
