/*
 * Converts each raw row of values into a For_Estoque with the To helper and returns a materialized
 * list without filtering any row.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionForEstoque : MapperProjection<For_Estoque>
    {
        public override IEnumerable<For_Estoque> Map(IEnumerable<object[]> allObjs) =>
                allObjs.Select(objs => objs.To<For_Estoque>()).ToList();
    }
}
