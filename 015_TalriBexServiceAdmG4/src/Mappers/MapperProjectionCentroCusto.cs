/*
 * Converts each raw row of values into a CenCusto with the To helper and returns a materialized
 * list, so enumerating it never reruns the conversion.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.CentroCustos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionCentroCusto : MapperProjection<CenCusto>
    {
        public override IEnumerable<CenCusto> Map(IEnumerable<object[]> allObjs) =>
            allObjs.Select(objs => objs.To<CenCusto>()).ToList();
    }
}
