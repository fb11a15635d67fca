/*
 * Collects the Lacre instances found in any row, drops non-Lacre and null entries, and keeps the
 * first instance per Id; the result is evaluated lazily.
 */
namespace TalriBex.ServiceG5.Mappers.Base.Bombas
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.ServiceG5.Objects.TanquesBombas;
    using System.Collections.Generic;
    using System.Linq;

    public class MapperProjectionLacre : MapperBaseProjection<Lacre>
    {
        public override IEnumerable<Lacre> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<Lacre>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
