/*
 * Pulls the Cheque instances out of every mapped result row and keeps one per Id, returned as a
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Cheques;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionCheque : MapperBaseProjection<Cheque>
    {
        public override IEnumerable<Cheque> Get(IEnumerable<object[]> allObjs)
        {
            // OfType also skips null cells, so a row with no cheque adds nothing to the result.
            return allObjs.SelectMany(x => x).OfType<Cheque>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
