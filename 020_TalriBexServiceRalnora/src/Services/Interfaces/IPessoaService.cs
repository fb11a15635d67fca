/*
 * Contract for asynchronously loading a sequence of Pessoa records, with no parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Pessoas;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IPessoaService
    {
        Task<IEnumerable<Pessoa>> ObterListaDePessoas();
    }
}
