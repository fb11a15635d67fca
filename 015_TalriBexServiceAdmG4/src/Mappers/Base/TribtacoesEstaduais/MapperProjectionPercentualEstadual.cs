/*
 * Converts raw query rows into IcmNorma objects, one object per row, using the To<IcmNorma>
 * helper.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers.Base.TribtacoesEstaduais
{
    public class MapperProjectionPercentualEstadual : MapperBaseProjection<IcmNorma>
    {
        public override IEnumerable<IcmNorma> Get(IEnumerable<object[]> allObjs)
        {
            // Nothing is materialized here, so every enumeration of the returned sequence runs the
            // conversion again.
            return allObjs.Select(a => a.To<IcmNorma>());
        }
    }
}
