/*
 * Declares one parameterless async call that returns a sequence of Grupo records.
 */
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IGrupoService
    {
        Task<IEnumerable<Grupo>> ObterListaDeGrupos();
    }
}
