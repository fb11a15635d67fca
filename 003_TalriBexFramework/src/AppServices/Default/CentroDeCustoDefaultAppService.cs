/*
 * Implements ICentroCustoAppService by returning an empty CentroCustoConversao sequence wrapped in
 * a finished task, so awaiting it never waits and enumeration yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.AppServices.Default
{
    public class CentroDeCustoDefaultAppService : ICentroCustoAppService
    {
        public Task<IEnumerable<CentroCustoConversao>> ObterListaDeCentrosDeCusto()
        {
            return Task.FromResult(Enumerable.Empty<CentroCustoConversao>());
        }
    }
}
