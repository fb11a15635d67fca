/*
 * Converts every result row to a Grupos_Novos object with the framework's To helper and returns
 * all of them as a list, unfiltered.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionGrupo : MapperProjection<Grupos_Novos>
    {
        public override IEnumerable<Grupos_Novos> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Grupos_Novos>()).ToList();
        }
    }
}
