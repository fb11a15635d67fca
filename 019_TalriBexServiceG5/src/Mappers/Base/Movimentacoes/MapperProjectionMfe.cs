/*
 * Reduces the Mfe objects found across all result rows to one instance per Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Mfes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMfe : MapperBaseProjection<Mfe>
    {
        public override IEnumerable<Mfe> Get(IEnumerable<object[]> allObjs)
        {
            // A group is never empty, so FirstOrDefault never yields null here; the query stays
            // deferred.
            return allObjs.SelectMany(x => x).OfType<Mfe>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
