/*
 * Turns each query row into a RegistroR01 by converting the row's first element with To.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.RegistrosRz;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionRegistroR01 : MapperProjection<RegistroR01>
    {
        public override IEnumerable<RegistroR01> Map(IEnumerable<object[]> allObjs)
        {
            // FirstOrDefault gives null for an empty row. ToList converts every row once, before
            // returning.
            return allObjs.Select(x => x.FirstOrDefault()).Select(objs => objs.To<RegistroR01>()).ToList();
        }
    }
}
