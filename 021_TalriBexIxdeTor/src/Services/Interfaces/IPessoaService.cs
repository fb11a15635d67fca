/*
 * Declares one parameterless async call that returns a sequence of Pessoa records.
 */
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IPessoaService
    {
        Task<IEnumerable<Pessoa>> ObterListaDePessoas();
    }
}
