/*
 * Converts the first value of each row into a FormaPagamento through To and returns them as a
 * list, one per row, with no grouping by Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.FormasPagamento;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionFormaPagamento : MapperProjection<FormaPagamento>
    {
        public override IEnumerable<FormaPagamento> Map(IEnumerable<object[]> allObjs) =>
            allObjs.Select(x => x.FirstOrDefault())?.Select(objs => objs.To<FormaPagamento>())?.ToList();
    }
}
