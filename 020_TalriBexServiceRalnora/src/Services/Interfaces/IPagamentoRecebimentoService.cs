/*
 * Contract for loading PagarReceber records asynchronously, either with no arguments or from
 * people, cost centers and account plans that the caller has already loaded and passes in.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.Pessoas;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IPagamentoRecebimentoService
    {
        Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos();

        Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(
            IEnumerable<Pessoa> pessoas, 
            IEnumerable<CentroCusto> centroCustos,
            IEnumerable<PlanoConta> planosContas);
    }
}
