/*
 * Loads receivable and payable accounts and their settlement records from Firebird, attaches one
 * settlement to each account, and passes both account lists with the given pessoas and
 * planosContas to PagarReceberLista to produce the combined result. Settlements are grouped by
 * account id first, so each account finds its own record through a lookup instead of a scan of the
 * whole list.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services
{
    public class PagamentoRecebimentoService : IPagamentoRecebimentoService
    {
        private readonly FirebirdContext _firebirdContext;

        public PagamentoRecebimentoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(IEnumerable<Objects.Pessoas.Pessoa> pessoas, IEnumerable<PlanoConta> planosContas)
        {
            var sqlBaixaRecebimentos = new BaixaRecebimentoQuery().SqlQuery().CommandText;
            var baixaRecebimentos = await _firebirdContext.QueryManyAsync<Tb_CtaRec_Baixa>(sqlBaixaRecebimentos);
            // ToLookup returns an empty group for an id that has no settlements, so the indexing
            // in the loops below does not throw.
            var baixasRecebimentos = baixaRecebimentos.ToLookup(r => r.Id_CtaRec);

            var sqlBaixaPagamentos = new BaixaPagamentoQuery().SqlQuery().CommandText;
            var baixaPagamentos = await _firebirdContext.QueryManyAsync<Tb_CtaPag_Baixa>(sqlBaixaPagamentos);
            var baixasPagamentos = baixaPagamentos.ToLookup(p => p.Id_CtaPag);

            var sqlRecebimentos = new RecebimentoQuery().SqlQuery().CommandText;
            var recebimentos = await _firebirdContext.QueryManyAsync<Tb_Conta_Receber>(sqlRecebimentos);

            var sqlPagamentos = new PagamentoQuery().SqlQuery().CommandText;
            var pagamentos = await _firebirdContext.QueryManyAsync<Tb_Conta_Pagar>(sqlPagamentos);

            foreach (var recebimento in recebimentos)
            {
                // FirstOrDefault keeps the first settlement in query order when there are several
                // and assigns the default value when there are none.
                recebimento.Baixa = baixasRecebimentos[recebimento.Id_CtaRec].FirstOrDefault();
            }

            foreach (var pagamento in pagamentos)
            {
                pagamento.Baixa = baixasPagamentos[pagamento.Id_CtaPag].FirstOrDefault();
            }

            var pagarReceberLista = new PagarReceberLista();
            // Runs after both loops so the accounts passed in already carry their Baixa.
            pagarReceberLista.AdicionarPagamentosRecebimentos(pagamentos, recebimentos, pessoas, planosContas);

            return pagarReceberLista.PagamentosRecebimentos;
        }
    }
}
