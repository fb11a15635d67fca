/*
 * Contract for asynchronously fetching the list of work journeys as Jornada records.
 */
using TalriBex.ServiceG5.Objects.Jornadas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IJornadaService
    {
        Task<IEnumerable<Jornada>> ObterListaDeJornadas();
    }
}
