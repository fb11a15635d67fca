/*
 * Reduces query rows to one GeneroItem per Id, and attaches nothing further because there is no
 * Map override.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.GenerosItem;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionGeneroItem : MapperBaseProjection<GeneroItem>
    {
        public override IEnumerable<GeneroItem> Get(IEnumerable<object[]> allObjs)
        {
            // The first occurrence of each Id wins, in the order the rows were supplied.
            return
                allObjs.SelectMany(x => x).OfType<GeneroItem>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }
    }
}
