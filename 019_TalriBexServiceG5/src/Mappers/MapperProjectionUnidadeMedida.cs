/*
 * Converts each result row into one UnidadeMedida taken from its first element, with no
 * deduplication, and returns a materialized list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.UnidadesMedida;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionUnidadeMedida : MapperProjection<UnidadeMedida>
    {
        /// <summary>
        /// Only element 0 of each row is used; an empty row passes null to To.
        /// </summary>
        public override IEnumerable<UnidadeMedida> Map(IEnumerable<object[]> allObjs) =>
            allObjs.Select(x => x.FirstOrDefault())
                .Select(objs => objs.To<UnidadeMedida>())
                .ToList<UnidadeMedida>();
    }
}
