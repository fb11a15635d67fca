/*
 * Turns raw result rows into Emitente objects for a Dapper-based mapping framework.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Pessoas;


namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionEmitente : MapperProjection<Emitente>
    {
        public override IEnumerable<Emitente> Map(IEnumerable<object[]> allObjs)
        {
            // ToList converts every row immediately instead of lazily; an empty input gives an
            // empty list.
            return allObjs.Select(objs => objs.To<Emitente>()).ToList();
        }
    }
}
