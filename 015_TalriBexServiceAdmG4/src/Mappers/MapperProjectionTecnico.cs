/*
 * Converts result rows to Tecnico objects and keeps only technicians with a non-empty Nome,
 * returning them as a list in input order.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionTecnico : MapperProjection<Tecnico>
    {
        public override IEnumerable<Tecnico> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Tecnico>()).Where(t => t.Nome.IsNotNullOrEmpty()).ToList();
        }
    }
}
