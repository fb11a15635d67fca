/*
 * Contract for asynchronously fetching the list of account movements as ContaMovimentacao records.
 */
using TalriBex.ServiceG5.Objects.ContaMovimentacoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IMovimentoContaService
    {
        Task<IEnumerable<ContaMovimentacao>> ObterListaDeMovimentosContas();
    }
}
