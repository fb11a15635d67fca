/*
 * Contract for asynchronously loading a sequence of Grupos records, with no parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IGrupoService
    {
        Task<IEnumerable<Grupos>> ObterListaDeGrupos();
    }
}
