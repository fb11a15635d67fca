/*
 * Implements IMovimentoContaAppService by returning an already-completed task whose result is an
 * empty MovimentoContaConversao sequence, so every call yields nothing and never blocks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.AppServices.Default
{
    public class MovimentoContaDefaultAppService : IMovimentoContaAppService
    {
        public Task<IEnumerable<MovimentoContaConversao>> ObterListaDeMovimentosContas()
        {
            return Task.FromResult(Enumerable.Empty<MovimentoContaConversao>());
        }
    }
}
