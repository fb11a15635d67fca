/*
 * Reduces query rows to distinct TipoCobranca objects, keeping one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Bancos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionTipoCobranca : MapperBaseProjection<TipoCobranca>
    {
        public override IEnumerable<TipoCobranca> Get(IEnumerable<object[]> allObjs)
        {
            // Keeps the first instance met for each Id; nulls and other types are skipped.
            return allObjs.SelectMany(x => x).OfType<TipoCobranca>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
