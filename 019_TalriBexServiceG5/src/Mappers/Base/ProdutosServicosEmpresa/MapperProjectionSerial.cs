/*
 * Picks distinct Serial objects out of flattened query rows by Id; the class adds nothing beyond
 * that.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Seriais;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionSerial : TalriBex.Dapper.Framework.Mapper.MapperBaseProjection<Serial>
    {
        public override IEnumerable<Serial> Get(IEnumerable<object[]> allObjs)
        {
            // OfType drops nulls and other types, and each Id keeps its first Serial in order of
            // first appearance.
            return allObjs.SelectMany(x => x).OfType<Serial>()
              .GroupBy(x => x.Id)
              .Select(x => x.FirstOrDefault());
        }
    }
}
