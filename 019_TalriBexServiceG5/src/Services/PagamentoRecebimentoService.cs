/*
 * Reads the payable and receivable entries from Firebird. It pairs FinanceirosQuery.PagarReceber
 * with the payment and receipt mapper projection on the injected context.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.PagamentosERecebimentos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class PagamentoRecebimentoService : IPagamentoRecebimentoService
    {
        private readonly FirebirdContext _firebirdContext;


        public PagamentoRecebimentoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos()
        {
            // The type argument PagarReceber has to match what the mapper builds. The rows come
            // back unfiltered and in query order.
            var resultado = await _firebirdContext.QueryAsync<PagarReceber>(
                FinanceirosQuery.PagarReceber,
                new MapperProjectionPagamentoRecebimento()
            );

            return resultado;
        }
    }
}
