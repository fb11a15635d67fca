/*
 * Converts the first object of each row into a MovimentacaoNfeInutilizada, giving one result per
 * row in row order with no grouping or filtering. An empty row passes null to To.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionInutilizacao : MapperProjection<MovimentacaoNfeInutilizada>
    {
        public override IEnumerable<MovimentacaoNfeInutilizada> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs
                .Select(x => x.FirstOrDefault())
                .Select(objs => objs.To<MovimentacaoNfeInutilizada>())
                .ToList();
        }
    }
}
