/*
 * Converts each result row into a Contas account object and returns every one of them as a list,
 * without filtering.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.PlanoContas;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionPlanoConta : MapperProjection<Contas>
    {
        public override IEnumerable<Contas> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Contas>()).ToList();
        }
    }
}
