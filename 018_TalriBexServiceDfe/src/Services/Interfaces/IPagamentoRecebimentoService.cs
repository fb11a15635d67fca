/*
 * Contract for loading payments and receipts, either directly or built from file records matched
 * against a list of people already loaded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IPagamentoRecebimentoService
    {
        Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos();
        Task<IEnumerable<PagarReceber>> ObterListaDePagamentosRecebimentos(IEnumerable<PagarReceberArquivo> pagamentosRecebimentosArquivo, IEnumerable<Pessoa> pessoas);
    }
}
