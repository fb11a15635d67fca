/*
 * Reduces query rows to distinct EspeciePagamento objects, one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.EspeciesPagamento;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionEspeciePagamento : MapperBaseProjection<EspeciePagamento>
    {
        public override IEnumerable<EspeciePagamento> Get(IEnumerable<object[]> allObjs)
        {
            // Nulls and other types are dropped. For repeated Ids, the first instance in row order
            // is kept.
            return allObjs.SelectMany(x => x).OfType<EspeciePagamento>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
