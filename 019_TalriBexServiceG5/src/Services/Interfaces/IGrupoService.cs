/*
 * Contract for asynchronously fetching the list of groups as Grupo records.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    using TalriBex.ServiceG5.Objects.Grupos;

    public interface IGrupoService
    {
        Task<IEnumerable<Grupo>> ObterListaDeGrupos();
    }
}
