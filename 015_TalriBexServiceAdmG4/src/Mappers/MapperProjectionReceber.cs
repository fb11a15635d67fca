/*
 * Converts result rows to Receber entries and keeps only those whose Valor, turned into a decimal,
 * is strictly positive. Zero and negative amounts are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Financeiro;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionReceber : MapperProjection<Receber>
    {
        public override IEnumerable<Receber> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Receber>()).Where(r => r.Valor.ToDecimal() > decimal.Zero).ToList();
        }
    }
}
