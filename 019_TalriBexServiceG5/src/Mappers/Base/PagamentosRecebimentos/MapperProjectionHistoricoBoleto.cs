/*
 * Reduces query rows to distinct HistoricoBoleto objects, keeping one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Boletos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionHistoricoBoleto : MapperBaseProjection<HistoricoBoleto>
    {
        public override IEnumerable<HistoricoBoleto> Get(IEnumerable<object[]> allObjs)
        {
            // Keeps the first instance for each Id in first-seen order; nulls and other types are
            // skipped.
            return allObjs.SelectMany(x => x).OfType<HistoricoBoleto>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
