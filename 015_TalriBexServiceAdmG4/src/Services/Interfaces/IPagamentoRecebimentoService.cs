/*
 * Asynchronous contract for payables and receivables, with an overload that also takes an already
 * loaded list of people.
 */
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IPagamentoRecebimentoService
    {
        Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos();
        Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(IEnumerable<Pessoa> pessoas);
    }
}
