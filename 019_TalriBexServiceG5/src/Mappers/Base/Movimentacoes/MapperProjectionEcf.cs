/*
 * Flattens the mapped rows, picks out the Ecf objects and returns one per Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Ecfs;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionEcf : MapperBaseProjection<Ecf>
    {
        public override IEnumerable<Ecf> Get(IEnumerable<object[]> allObjs)
        {
            // GroupBy orders groups by first appearance, so the Ids 3, 1, 3 give back 3 then 1.
            return allObjs.SelectMany(x => x).OfType<Ecf>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
