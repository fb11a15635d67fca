/*
 * Collapses PlanoDeConta rows by flattening every row array, keeping PlanoDeConta instances and
 * returning the first one for each Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.PlanosConta;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionPlanoConta : MapperProjection<PlanoDeConta>
    {
        public override IEnumerable<PlanoDeConta> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<PlanoDeConta>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
