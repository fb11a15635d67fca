/*
 * Contract for asynchronously fetching people, the type the payables and receivables service
 * takes.
 */
using TalriBex.ServiceNordetra.Objects.Pessoas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
    public interface IPessoaService
    {
        Task<IEnumerable<Pessoa>> ObterListaDePessoas();
    }
}
