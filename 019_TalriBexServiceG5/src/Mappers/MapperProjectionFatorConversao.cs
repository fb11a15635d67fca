/*
 * Extracts the FatorConversao instances from every value of every row and returns one per Id, the
 * first encountered, so repeated rows do not duplicate results.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.FatoresConversao;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionFatorConversao : MapperProjection<FatorConversao>
    {
        public override IEnumerable<FatorConversao> Map(IEnumerable<object[]> allObjs) =>
            allObjs.SelectMany(x => x)?.OfType<FatorConversao>()
            .GroupBy(x => x.Id)
            .Select(x => x.FirstOrDefault());
    }
}
