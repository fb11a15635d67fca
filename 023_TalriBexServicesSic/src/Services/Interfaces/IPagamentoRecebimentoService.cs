/*
 * ObterParcelas supplies raw installments, and ObterListaDePagamentosRecebimentos takes the
 * persons and accounts that the PagarReceber setters search when filling IdPessoa and Conta.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServicesSic.Objects.Pessoas;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IPagamentoRecebimentoService
    {
        Task<IEnumerable<Objects.PagarReceber.Parcela>> ObterParcelas();
        Task<IEnumerable<Objects.PagarReceber.PagarReceber>> ObterListaDePagamentosRecebimentos(IEnumerable<Pessoa> pessoas, IEnumerable<Objects.PagarReceber.Conta> contas);
    }
}
