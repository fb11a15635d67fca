/*
 * Satisfies IObjetoAppService with an empty ObjetoConversao sequence inside a finished task, so
 * awaiting code continues at once with zero items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;

namespace TalriBex.Framework.AppServices.Default
{
    public class ObjetoDefaultAppService : IObjetoAppService
    {
        public Task<IEnumerable<ObjetoConversao>> ObterListaDeObjetos()
        {
            return Task.FromResult(Enumerable.Empty<ObjetoConversao>());
        }
    }
}
