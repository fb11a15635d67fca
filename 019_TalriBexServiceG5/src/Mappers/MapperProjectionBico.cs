/*
 * Maps query rows to Bico objects, one per row, by converting the first object of each row.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Bicos;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionBico: MapperProjection<Bico>
    {
        public override IEnumerable<Bico> Map(IEnumerable<object[]> allObjs)
        {
            // Rows are not deduplicated, and an empty row passes null to the To helper.
            return allObjs
                .Select(x => x.FirstOrDefault())
                .Select(objs => objs.To<Bico>())
                .ToList();
        }
    }
}
