/*
 * Reduces the objects in query rows to one SubGrupo per Id; the class has no Map override.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Grupos;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionSubGrupo : TalriBex.Dapper.Framework.Mapper.MapperBaseProjection<SubGrupo>
    {
        public override IEnumerable<SubGrupo> Get(IEnumerable<object[]> allObjs)
        {
            // Non-SubGrupo values and nulls are dropped by OfType, and repeated Ids keep their
            // first instance.
            return allObjs.SelectMany(x => x).OfType<SubGrupo>()
              .GroupBy(x => x.Id)
              .Select(x => x.FirstOrDefault());
        }
    }
}
