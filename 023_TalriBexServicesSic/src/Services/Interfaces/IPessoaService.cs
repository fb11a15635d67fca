/*
 * Asynchronously loads persons, who are later filtered by IsCliente and IsFornecedor when payables
 * and receivables are built.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServicesSic.Objects.Pessoas;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IPessoaService
    {
        Task<IEnumerable<Pessoa>> ObterPessoas();
    }
}
