/*
 * Contract for asynchronously fetching the list of professions as Profissao records.
 */
using TalriBex.ServiceG5.Objects.Profissoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IProfissaoService
    {
        Task<IEnumerable<Profissao>> ObterListaDeProfissoes();
    }
}
