/*
 * Reduces query rows to one ComposicaoItem per Id, with no child objects attached.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionComposicaoItem : MapperBaseProjection<ComposicaoItem>
    {
        public override IEnumerable<ComposicaoItem> Get(IEnumerable<object[]> allObjs)
        {
            // OfType drops nulls and other types before grouping, so items repeated across joined
            // rows collapse into one.
            return allObjs.SelectMany(x => x).OfType<ComposicaoItem>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
