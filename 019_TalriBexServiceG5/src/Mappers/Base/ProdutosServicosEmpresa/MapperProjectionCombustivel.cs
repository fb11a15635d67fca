/*
 * Projects query rows into distinct Combustivel entities and attaches to each one the
 * TipoProdutoAnp taken from the objects passed to Map.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Objects.TiposProdutoAnp;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionCombustivel : MapperBaseProjection<Combustivel>
    {
        public override IEnumerable<Combustivel> Get(IEnumerable<object[]> allObjs)
        {
            // OfType skips nulls and objects of other types, and GroupBy keeps first-seen Id
            // order, so rows [C1, T], [C1, T], [C2, T] yield C1 and then C2.
            return
                allObjs.SelectMany(x => x).OfType<Combustivel>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }

        public override Combustivel Map(Combustivel combustivel, params object[] objects)
        {
            combustivel.TipoProdutoAnp = objects.To<TipoProdutoAnp>();
            return combustivel;
        }
    }
}
