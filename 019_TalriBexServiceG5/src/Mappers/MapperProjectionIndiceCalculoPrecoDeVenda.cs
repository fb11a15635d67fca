/*
 * Converts the first object of each row into an IndiceCalculoPrecoDeVenda, one result per row.
 * Unlike the cost indices, no value filter or deduplication is applied.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeVenda;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionIndiceCalculoPrecoDeVenda : MapperProjection<IndiceCalculoPrecoDeVenda>
    {
        public override IEnumerable<IndiceCalculoPrecoDeVenda> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs
                .Select(x => x.FirstOrDefault())
                .Select(objs => objs.To<IndiceCalculoPrecoDeVenda>())
                .ToList();
        }
    }
}
