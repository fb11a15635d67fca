/*
 * Collects the distinct TabelaPrecoItem objects out of the rows of a query result, keyed by Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.TabelasPreco;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TabelasPrecos
{
    public class MapperProjectionTabelaPrecoItem : MapperBaseProjection<TabelaPrecoItem>
    {
        public override IEnumerable<TabelaPrecoItem> Get(IEnumerable<object[]> allObjs)
        {
            // Groups come out in order of each Id's first appearance, and each group yields its
            // first item.
            return allObjs.SelectMany(x => x).OfType<TabelaPrecoItem>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
