/*
 * Reduces the rows of a query result to the distinct PromocaoItem objects in them, one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Promocoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Promocoes
{
    public class MapperProjectionPromocaoItem : MapperBaseProjection<PromocaoItem>
    {
        public override IEnumerable<PromocaoItem> Get(IEnumerable<object[]> allObjs)
        {
            // A repeated Id, for example across rows of a join, keeps its first occurrence. Input
            // with no rows gives an empty sequence.
            return allObjs.SelectMany(x => x).OfType<PromocaoItem>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
