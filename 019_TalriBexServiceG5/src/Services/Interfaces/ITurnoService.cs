/*
 * Contract for asynchronously fetching the list of shifts as Turno records.
 */
using TalriBex.ServiceG5.Objects.Turnos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITurnoService
    {
        Task<IEnumerable<Turno>> ObterListaDeTurnos();
    }
}
