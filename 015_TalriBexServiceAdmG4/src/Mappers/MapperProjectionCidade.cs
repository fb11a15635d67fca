/*
 * Turns each raw result row into a Cidades object with the framework's To helper and returns all
 * of them as a list, with no filtering.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionCidade : MapperProjection<Cidades>
    {
        public override IEnumerable<Cidades> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Cidades>()).ToList();
        }
    }
}
