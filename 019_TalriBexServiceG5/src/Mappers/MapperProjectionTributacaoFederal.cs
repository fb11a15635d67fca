/*
 * Converts every query row, passing the whole row to To, into a TributacaoFederal, with no
 * grouping or filtering.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionTributacaoFederal : MapperProjection<TributacaoFederal>
    {
        public override IEnumerable<TributacaoFederal> Map(IEnumerable<object[]> allObjs)
        {
            // Duplicate rows therefore give duplicate objects.
            return allObjs.Select(objs => objs.To<TributacaoFederal>()).ToList();
        }
    }
}
