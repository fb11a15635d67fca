/*
 * Declares two independent asynchronous list fetches from PagamentosRecebimentos: one returns
 * PagamentoRecebimentoConversao items and the other returns BoletoConversao items.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IPagamentoRecebimentoAppService
    {
        Task<IEnumerable<PagamentoRecebimentoConversao>> ObterListaPagamentosRecebimentos();
        Task<IEnumerable<BoletoConversao>> ObterListaBoletos();
    }
}
