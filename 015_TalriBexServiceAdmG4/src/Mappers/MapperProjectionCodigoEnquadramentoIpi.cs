/*
 * Converts each raw row of values into a Codigos_Enquadramento_Ipi with the To helper and returns
 * a materialized list, without filtering any row.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionCodigoEnquadramentoIpi : MapperProjection<Codigos_Enquadramento_Ipi>
    {
        public override IEnumerable<Codigos_Enquadramento_Ipi> Map(IEnumerable<object[]> allObjs) =>
         allObjs.Select(objs => objs.To<Codigos_Enquadramento_Ipi>()).ToList();
    }
}
