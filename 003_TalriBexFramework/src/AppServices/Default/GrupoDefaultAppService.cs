/*
 * Satisfies IGrupoAppService by handing back an empty GrupoConversao sequence in an
 * already-completed task, so awaiting code resumes immediately with zero items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grupos;

namespace TalriBex.Framework.AppServices.Default
{
    public class GrupoDefaultAppService : IGrupoAppService
    {
        public Task<IEnumerable<GrupoConversao>> ObterListaDeGrupos()
        {
            return Task.FromResult(Enumerable.Empty<GrupoConversao>());
        }
    }
}
