/*
 * Collects the distinct CstIss objects out of the rows of a query result, keeping one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Tributacoes.Municipais;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacacoesMunicipais
{
    public class MapperProjectionCstIss : MapperBaseProjection<CstIss>
    {
        public override IEnumerable<CstIss> Get(IEnumerable<object[]> allObjs)
        {
            // OfType skips nulls and any other types mixed into the same row.
            return allObjs.SelectMany(x => x).OfType<CstIss>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
