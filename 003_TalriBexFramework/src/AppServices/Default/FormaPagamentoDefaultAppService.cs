/*
 * Implements IFormaPagamentoAppService by returning an already-completed task that holds an empty
 * FormaPagamentoConversao sequence, so every call yields nothing to enumerate and never waits.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.AppServices.Default
{
    public class FormaPagamentoDefaultAppService : IFormaPagamentoAppService
    {
        public Task<IEnumerable<FormaPagamentoConversao>> ObterListaDeFormasPagamento()
        {
            return Task.FromResult(Enumerable.Empty<FormaPagamentoConversao>());
        }
    }
}
