/*
 * Yields one Pais per Id from the mixed objects in query rows; the class has no Map override.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Paises;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Pessoas
{
    public class MapperProjectionPais : MapperBaseProjection<Pais>
    {
        public override IEnumerable<Pais> Get(IEnumerable<object[]> allObjs)
        {
            // Every group holds at least one item, so FirstOrDefault never yields null here, and
            // later duplicates are dropped.
            return allObjs.SelectMany(x => x).OfType<Pais>()
                        .GroupBy(x => x.Id)
                        .Select(x => x.FirstOrDefault());
        }
    }
}
