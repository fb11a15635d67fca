/*
 * Projects query rows into distinct Composicao entities and fills each one's Componentes with the
 * ComposicaoItem objects whose ComposicaoId equals its Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionComposicao : MapperBaseProjection<Composicao>
    {
        public override IEnumerable<Composicao> Get(IEnumerable<object[]> allObjs)
        {
            // Flattens every row, keeps only the Composicao objects and returns the first instance
            // for each Id, evaluated lazily when the result is enumerated.
            return
                allObjs.SelectMany(x => x).OfType<Composicao>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }

        public override Composicao Map(Composicao composicao, params object[] objects)
        {
            composicao.Componentes = objects.ToAll<ComposicaoItem>(x => x.ComposicaoId == composicao.Id);
            return composicao;
        }
    }
}
