/*
 * Converts each raw row into a Composicao with the To helper and returns a materialized list,
 * keeping every row in order.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionComponente : MapperProjection<Composicao>
    {
        public override IEnumerable<Composicao> Map(IEnumerable<object[]> allObjs) =>
            allObjs.Select(objs => objs.To<Composicao>()).ToList();
    }
}
