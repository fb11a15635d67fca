/*
 * Gathers the CentroDeCusto instances from all row values and keeps the first one seen for each
 * Id, in first-seen order, so an Id repeated across rows yields one object.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.CentrosCusto;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionCentroDeCusto : MapperProjection<CentroDeCusto>
    {
        public override IEnumerable<CentroDeCusto> Map(IEnumerable<object[]> allObjs) =>
            allObjs.SelectMany(x => x)?.OfType<CentroDeCusto>()
            .GroupBy(x => x.Id)
            .Select(x => x.FirstOrDefault());
    }
}
