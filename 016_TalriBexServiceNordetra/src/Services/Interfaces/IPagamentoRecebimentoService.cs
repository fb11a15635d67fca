/*
 * Contract for fetching payables and receivables. The caller passes people and account plans that
 * are already loaded, so those must be fetched before this call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Objects.Pessoas;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
    public interface IPagamentoRecebimentoService
    {
        Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(
            IEnumerable<Pessoa> pessoas, 
            IEnumerable<PlanoConta> planosContas);
    }
}
