/*
 * Gathers every Comissao found in any column of the rows, keeps one per Id, and drops those whose
 * BaseCalculo is not positive.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Comissoes;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionComissao : MapperProjection<Comissao>
    {
        public override IEnumerable<Comissao> Map(IEnumerable<object[]> allObjs)
        {
            // The filter runs after grouping, so an Id whose first copy has BaseCalculo 0 is
            // dropped even when a later copy has 10.
            return allObjs
                .SelectMany(x => x)
                .OfType<Comissao>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault())
                .Where(x => x.BaseCalculo > 0).ToList();
        }
    }
}
