/*
 * Pulls the CstIpi objects out of flattened query rows and keeps one per Id, the first seen.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesFederais
{
    public class MapperProjectionCstIpi : MapperBaseProjection<CstIpi>
    {
        public override IEnumerable<CstIpi> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<CstIpi>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
