/*
 * Declares an asynchronous call returning a sequence of CentroCustoConversao items from
 * PagamentosRecebimentos.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ICentroCustoAppService
    {
        Task<IEnumerable<CentroCustoConversao>> ObterListaDeCentrosDeCusto();
    }
}
