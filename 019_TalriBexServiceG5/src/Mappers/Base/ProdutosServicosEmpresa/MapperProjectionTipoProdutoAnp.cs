/*
 * Collects one TipoProdutoAnp per Id from the mixed objects of query rows; the class does no Map
 * override.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.TiposProdutoAnp;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionTipoProdutoAnp : TalriBex.Dapper.Framework.Mapper.MapperBaseProjection<TipoProdutoAnp>
    {
        public override IEnumerable<TipoProdutoAnp> Get(IEnumerable<object[]> allObjs)
        {
            // The sequence is evaluated lazily, so the rows are read only when the caller
            // enumerates it.
            return allObjs.SelectMany(x => x).OfType<TipoProdutoAnp>()
            .GroupBy(x => x.Id)
            .Select(x => x.FirstOrDefault());
        }
    }
}
