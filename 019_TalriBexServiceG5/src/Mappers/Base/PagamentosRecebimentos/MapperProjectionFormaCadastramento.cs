/*
 * Reduces query rows to distinct FormaCadastramento objects, one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Bancos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionFormaCadastramento : MapperBaseProjection<FormaCadastramento>
    {
        public override IEnumerable<FormaCadastramento> Get(IEnumerable<object[]> allObjs)
        {
            // Nulls and other types are dropped. For repeated Ids, the first instance in row order
            // is kept.
            return allObjs.SelectMany(x => x).OfType<FormaCadastramento>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
