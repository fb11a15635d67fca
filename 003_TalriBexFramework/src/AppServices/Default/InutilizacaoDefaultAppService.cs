/*
 * Implements IInutilizacaoAppService by returning an already-completed task whose value is an
 * empty InutilizacaoConversao sequence, so every call yields zero records without blocking.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;

namespace TalriBex.Framework.AppServices.Default
{
    public class InutilizacaoDefaultAppService : IInutilizacaoAppService
    {
        public Task<IEnumerable<InutilizacaoConversao>> ObterListaDeInutilizacoes()
        {
            return Task.FromResult(Enumerable.Empty<InutilizacaoConversao>());
        }
    }
}
