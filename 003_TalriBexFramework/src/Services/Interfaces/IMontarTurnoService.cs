/*
 * Asynchronous build-and-save contract for Turno records wrapped in Persistent; the builder's
 * result type matches the saver's parameter.
 */
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTurnoService
    {
        Task<IEnumerable<Persistent<Turno>>> MontarListaTurnos();
        Task SalvarListaTurnos(IEnumerable<Persistent<Turno>> turnos);
    }
}
