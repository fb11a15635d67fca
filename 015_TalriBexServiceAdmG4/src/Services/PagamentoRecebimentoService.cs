/*
 * Reads receivables and payables from Firebird and merges them with the given people into one list
 * held by the service. The overload taking pessoas runs the queries and replaces the stored list.
 * The parameterless overload only returns that stored list, so the other overload must have run
 * first on the same instance.
 */
namespace TalriBex.ServiceAdmG4.Services
{
    using TalriBex.Dapper.Framework.Context.Firebird;
    using TalriBex.ServiceAdmG4.Mappers;
    using TalriBex.ServiceAdmG4.Objects.Financeiro;
    using TalriBex.ServiceAdmG4.Objects.Pessoas;
    using TalriBex.ServiceAdmG4.Queries;
    using TalriBex.ServiceAdmG4.Services.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class PagamentoRecebimentoService : IPagamentoRecebimentoService
    {
        private readonly FirebirdContext _firebirdContext;
        /// <summary>
        /// Stays null until the pessoas overload runs, and each such call replaces it rather than
        /// extending it.
        /// </summary>
        private PagarReceberLista _pagarReceberLista;

        public PagamentoRecebimentoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos()
        {
            // Wraps the stored list in a completed task, and no query runs here.
            return await Task.FromResult(_pagarReceberLista.PagamentosRecebimentos);
        }

        public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(IEnumerable<Pessoa> pessoas)
        {
            // Receivables are queried before payables, but AdicionarPagamentosRecebimentos takes
            // payables first, so what counts is the argument order, not the query order.
            var recebimentos = await _firebirdContext.QueryAsync(FinanceirosQuery.Receber, new MapperProjectionReceber());

            var pagamentos = await _firebirdContext.QueryAsync(FinanceirosQuery.Pagar, new MapperProjectionPagar());

            _pagarReceberLista = new PagarReceberLista();
            _pagarReceberLista.AdicionarPagamentosRecebimentos(pagamentos, recebimentos, pessoas);
            return _pagarReceberLista.PagamentosRecebimentos;
        }
    }
}
