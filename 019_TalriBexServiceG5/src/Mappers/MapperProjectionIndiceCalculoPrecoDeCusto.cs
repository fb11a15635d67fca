/*
 * Converts the first object of each row into an IndiceCalculoPrecoDeCusto and keeps only those
 * whose IndiceCalculo is positive, so an index of 0 or below is left out.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeCusto;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionIndiceCalculoPrecoDeCusto : MapperProjection<IndiceCalculoPrecoDeCusto>
    {
        public override IEnumerable<IndiceCalculoPrecoDeCusto> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs
                .Select(x => x.FirstOrDefault())
                .Select(objs => objs.To<IndiceCalculoPrecoDeCusto>())
                .Where(o => o.IndiceCalculo > 0)
                .ToList();
        }
    }
}
