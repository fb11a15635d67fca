/*
 * Collects distinct ServicoEmpresa objects from flattened query rows by Id; the class sets no
 * related objects.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionServicoEmpresa : TalriBex.Dapper.Framework.Mapper.MapperBaseProjection<ServicoEmpresa>
    {
        public override IEnumerable<ServicoEmpresa> Get(IEnumerable<object[]> allObjs)
        {
            // Groups follow the order of first appearance, and only the earliest instance per Id
            // is returned.
            return allObjs.SelectMany(x => x).OfType<ServicoEmpresa>()
              .GroupBy(x => x.Id)
              .Select(x => x.FirstOrDefault());
        }
    }
}
