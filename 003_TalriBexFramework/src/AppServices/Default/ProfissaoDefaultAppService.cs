/*
 * Implements IProfissaoAppService with no lookup: the method returns an already-completed task
 * holding an empty ProfissaoConversao sequence, so callers enumerate zero items and never get
 * null.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class ProfissaoDefaultAppService : IProfissaoAppService
    {
        public Task<IEnumerable<ProfissaoConversao>> ObterListaDeProfissoes()
        {
            return Task.FromResult(Enumerable.Empty<ProfissaoConversao>());
        }
    }
}
