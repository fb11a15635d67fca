/*
 * Converts the first object of each row into a ConfiguracaoDeEmail, giving one result per row with
 * no deduplication or filtering. An empty row passes null to the To helper.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.GerenciadorDeEmail;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionConfiguracaoDeEmail : MapperProjection<ConfiguracaoDeEmail>
    {
        public override IEnumerable<ConfiguracaoDeEmail> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs
                .Select(x => x.FirstOrDefault())
                .Select(objs => objs.To<ConfiguracaoDeEmail>())
                .ToList();
        }
    }
}
