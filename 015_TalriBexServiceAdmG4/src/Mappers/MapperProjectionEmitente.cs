/*
 * Converts each raw row of values into an Emitente with the To helper and returns the results as a
 * materialized list.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionEmitente : MapperProjection<Emitente>
    {
        public override IEnumerable<Emitente> Map(IEnumerable<object[]> allObjs) =>
               allObjs.Select(objs => objs.To<Emitente>()).ToList();
    }
}
