/*
 * Converts each result row into a Seriais object with the framework's To helper and returns all of
 * them as a list, unfiltered.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionSerial : MapperProjection<Seriais>
    {
        public override IEnumerable<Seriais> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Seriais>()).ToList();
        }
    }
}
