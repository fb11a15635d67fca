/*
 * Rebuilds Turno objects from rows that start with a Turno, one per Turno Id, attaching the
 * opening data from the same row and every closing record found in any row.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Turnos;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionTurno : MapperProjection<Turno>
    {
        public override IEnumerable<Turno> Map(IEnumerable<object[]> allObjs)
        {
            var turnosList = new List<Turno>();
            // Built over all rows before grouping, so closings carried only by rows dropped as
            // duplicate Turnos are still kept.
            var fechamentosLookup = allObjs.SelectMany(x => x).OfType<TurnoFechamento>().ToLookup(f => f.TurnoId);

            // Element 0 of each row must be a Turno or the cast throws; the first row seen for
            // each Id is the one used.
            foreach (var objs in allObjs.GroupBy(turno => ((Turno) turno[0]).Id).Select(x => x.FirstOrDefault()))
            {
                var turno = objs.To<Turno>();
                turno.TurnoAbertura = objs.To<TurnoAbertura>();
                // A lookup returns an empty sequence for a missing key, so a Turno with no
                // closings gets an empty list, not null.
                turno.TurnoFechamentos = fechamentosLookup[turno.Id].ToList<TurnoFechamento>();

                turnosList.Add(turno);
            }

            return turnosList;
        }
    }
}
