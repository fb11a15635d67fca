/*
 * Gathers KitItem objects across all rows, ignoring other types and nulls, and returns the first
 * instance for each distinct Id.
 */
namespace TalriBex.ServiceG5.Mappers.Base.Kits
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.ServiceG5.Objects.Kits;
    using System.Collections.Generic;
    using System.Linq;

    public class MapperProjectionKitItem : MapperBaseProjection<KitItem>
    {
        public override IEnumerable<KitItem> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<KitItem>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
