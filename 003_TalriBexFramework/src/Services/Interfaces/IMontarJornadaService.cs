/*
 * Pairs an async build of Jornada items in Persistent wrappers with an async save. The build's
 * output can be passed straight to the save.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarJornadaService
    {
        Task<IEnumerable<Persistent<Jornada>>> MontarListaJornadas();
        Task SalvarListaJornadas(IEnumerable<Persistent<Jornada>> jornadas);
    }
}
