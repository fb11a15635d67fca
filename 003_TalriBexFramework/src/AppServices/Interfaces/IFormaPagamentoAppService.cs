/*
 * Declares an asynchronous call returning a sequence of FormaPagamentoConversao items from
 * PagamentosRecebimentos.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IFormaPagamentoAppService
    {
        Task<IEnumerable<FormaPagamentoConversao>> ObterListaDeFormasPagamento();
    }
}
