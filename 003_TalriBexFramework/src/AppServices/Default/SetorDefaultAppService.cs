/*
 * Implements ISetorAppService: ObterListaSetores returns a finished task carrying an empty
 * SetorConversao sequence rather than null.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Setores;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class SetorDefaultAppService : ISetorAppService
    {
        public Task<IEnumerable<SetorConversao>> ObterListaSetores()
        {
            return Task.FromResult(Enumerable.Empty<SetorConversao>());
        }
    }
}
