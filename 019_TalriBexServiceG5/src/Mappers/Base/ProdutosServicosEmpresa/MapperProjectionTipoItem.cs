/*
 * Picks distinct TipoItem objects out of flattened query rows by Id; the class sets no related
 * objects.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionTipoItem : TalriBex.Dapper.Framework.Mapper.MapperBaseProjection<TipoItem>
    {
        public override IEnumerable<TipoItem> Get(IEnumerable<object[]> allObjs)
        {
            // When Ids 2, 2, 4 appear in that order, the result holds the first TipoItem 2, then
            // 4.
            return allObjs.SelectMany(x => x).OfType<TipoItem>()
             .GroupBy(x => x.Id)
             .Select(x => x.FirstOrDefault());
        }

    }
}
