/*
 * Implements IPagamentoRecebimentoAppService so that both of its lists come back empty inside
 * already-completed tasks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.AppServices.Default
{
    public class PagamentoRecebimentoDefaultAppService : IPagamentoRecebimentoAppService
    {
        public Task<IEnumerable<PagamentoRecebimentoConversao>> ObterListaPagamentosRecebimentos()
        {
            return Task.FromResult(Enumerable.Empty<PagamentoRecebimentoConversao>());
        }

        /// <summary>
        /// Boletos follow the same rule as the payment list: an empty BoletoConversao sequence,
        /// independent of any data and of the other method.
        /// </summary>
        public Task<IEnumerable<BoletoConversao>> ObterListaBoletos()
        {
            return Task.FromResult(Enumerable.Empty<BoletoConversao>());
        }
    }
}
