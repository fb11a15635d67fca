/*
 * Projects query rows into distinct Produto entities and links each one to the Medicamento,
 * Composicao and Combustivel whose Id matches the product's matching Id field.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionProduto : MapperBaseProjection<Produto>
    {
        public override IEnumerable<Produto> Get(IEnumerable<object[]> allObjs)
        {
            return
                allObjs.SelectMany(x => x).OfType<Produto>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }
        public override Produto Map(Produto produto, params object[] objects)
        {
            // A null product comes back as null before any of its fields are read.
            if (produto == null)
                return null;

            // Each lookup is keyed, so a Produto with MedicamentoId 3 gets only the Medicamento
            // with Id 3.
            produto.Medicamento = objects.To<Medicamento>(x => x.Id == produto.MedicamentoId);
            produto.Composicao = objects.To<Composicao>(x => x.Id == produto.ComposicaoId);
            produto.Combustivel = objects.To<Combustivel>(x => x.Id == produto.CombustivelId);
            return produto;
        }
    }
}
