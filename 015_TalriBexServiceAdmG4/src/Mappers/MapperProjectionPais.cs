/*
 * Converts every result row into a Paises object and returns all of them as a list; no rows are
 * filtered out.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionPais : MapperProjection<Paises>
    {
        public override IEnumerable<Paises> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Paises>()).ToList();
        }
    }
}
