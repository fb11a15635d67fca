/*
 * Turns each row of object arrays from a multi-type query into one Jornada. It attaches opening
 * and closing JornadaPeriodo values built from that same row and returns the results in row order.
 */
namespace TalriBex.ServiceG5.Constants
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.Framework.Helpers;
    using TalriBex.ServiceG5.Objects.Jornadas;
    using System.Collections.Generic;

    public class MapperProjectionJornada : MapperProjection<Jornada>
    {
        public override IEnumerable<Jornada> Map(IEnumerable<object[]> allObjs)
        {
            var jornadas = new List<Jornada>();

            foreach (var objects in allObjs)
            {
                var jornada = objects.To<Jornada>();
                jornada.JornadaAbertura = objects.To<JornadaPeriodo>();
                jornada.JornadaFechamento = objects.To<JornadaPeriodo>();
                jornadas.Add(jornada);
            }

            return jornadas;
        }
    }
}
