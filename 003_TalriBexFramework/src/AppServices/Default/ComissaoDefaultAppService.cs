/*
 * Implements IComissaoAppService with a fixed result: an already-completed task whose value is an
 * empty ComissaoConversao sequence, regardless of when or how often it is called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.AppServices.Default
{
    public class ComissaoDefaultAppService : IComissaoAppService
    {
        public Task<IEnumerable<ComissaoConversao>> ObterListaDeComissoes()
        {
            return Task.FromResult(Enumerable.Empty<ComissaoConversao>());
        }
    }
}
