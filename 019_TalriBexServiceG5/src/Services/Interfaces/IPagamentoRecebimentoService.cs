/*
 * Contract for asynchronously fetching the list of payments and receipts as PagarReceber records.
 */
using TalriBex.ServiceG5.Objects.PagamentosERecebimentos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IPagamentoRecebimentoService
    {
        Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos();
    }
}
