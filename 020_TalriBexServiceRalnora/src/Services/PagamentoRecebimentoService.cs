/*
 * Loads payables and receivables from a Firebird database and merges them with people, cost centre
 * and chart-of-account data through PagarReceberLista. It keeps the merged result so later reads
 * need no query. The loading overload must run first; until then the parameterless overload
 * returns null.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceRalnora.Services
{
    public class PagamentoRecebimentoService : IPagamentoRecebimentoService
    {
        private readonly FirebirdContext _firebirdContext;
        /// <summary>
        /// Set only by the loading overload and replaced on each load.
        /// </summary>
        private IEnumerable<PagarReceber> _pagamentosRecebimentos;

        public PagamentoRecebimentoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos()
        {
            // Runs no query; it wraps whatever the last load cached.
            return await Task.FromResult(_pagamentosRecebimentos);
        }

        public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(IEnumerable<Pessoa> pessoas, IEnumerable<CentroCusto> centroCustos, IEnumerable<PlanoConta> planosContas)
        {
            // Receivables are queried before payables, but AdicionarPagamentosRecebimentos takes
            // payables first, then receivables.
            var recebimentos = await _firebirdContext.QueryManyAsync<Receber>(new ReceberQuery().SqlQuery().CommandText);
            var pagamentos = await _firebirdContext.QueryManyAsync<Pagar>(new PagarQuery().SqlQuery().CommandText);
            var pagamentoRecebimentoLista = new PagarReceberLista();

            pagamentoRecebimentoLista.AdicionarPagamentosRecebimentos(pagamentos, recebimentos, pessoas, centroCustos, planosContas);

            _pagamentosRecebimentos = pagamentoRecebimentoLista.PagamentosRecebimentos;

            return _pagamentosRecebimentos;
        }
    }
}
