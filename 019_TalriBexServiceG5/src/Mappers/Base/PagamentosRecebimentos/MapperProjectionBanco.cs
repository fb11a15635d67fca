/*
 * Reduces the object arrays of a multi-row query result to distinct Banco objects, one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Bancos;
using TalriBex.ServiceG5.Objects.Contas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionBanco : MapperBaseProjection<Banco>
    {
        public override IEnumerable<Banco> Get(IEnumerable<object[]> allObjs)
        {
            // Nulls and non-Banco entries are dropped by OfType. If rows hold Banco Ids 5, 5 and
            // 7, the result yields the first Id-5 instance and then Id 7. The result is lazy.
            return allObjs.SelectMany(x => x).OfType<Banco>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
