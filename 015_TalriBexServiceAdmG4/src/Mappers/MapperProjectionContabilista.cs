/*
 * Converts each result row to a Contabilista and keeps only accountants with a non-empty Nome,
 * returning them as a materialized list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionContabilista : MapperProjection<Contabilista>
    {
        public override IEnumerable<Contabilista> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Contabilista>()).Where(c => c.Nome.IsNotNullOrEmpty()).ToList();
        }
    }
}
