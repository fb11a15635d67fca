/*
 * Contract for loading the merged person list asynchronously.
 */
using TalriBex.ServicesNorronor.Objects.Pessoas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface IPessoaService
    {
        Task<IEnumerable<Pessoa>> ObterListaDePessoas();
    }
}
