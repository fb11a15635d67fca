/*
 * Converts each result row to a Unidades object and keeps only units whose Nome is non-empty,
 * returning them as a materialized list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionUnidadeMedida : MapperProjection<Unidades>
    {
        public override IEnumerable<Unidades> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(objs => objs.To<Unidades>()).Where(a => a.Nome.IsNotNullOrEmpty()).ToList();
        }
    }
}
