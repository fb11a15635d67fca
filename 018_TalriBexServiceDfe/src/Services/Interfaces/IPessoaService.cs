/*
 * Contract for loading the list of people asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.Pessoas;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IPessoaService
    {
        Task<IEnumerable<Pessoa>> ObterListaDePessoas();
    }
}
