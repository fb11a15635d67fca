/*
 * Converts raw rows into Pagar objects and keeps only those whose Valor, converted with ToDecimal,
 * is above zero, so zero and negative amounts are dropped.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionPagar : MapperProjection<Pagar>
    {
        public override IEnumerable<Pagar> Map(IEnumerable<object[]> allObjs) =>
                allObjs.Select(objs => objs.To<Pagar>()).Where(r => r.Valor.ToDecimal() > 0).ToList();
    }
}
