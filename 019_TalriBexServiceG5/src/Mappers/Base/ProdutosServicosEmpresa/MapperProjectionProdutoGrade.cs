/*
 * Projects query rows into distinct ProdutoGrade entities and attaches the GradeLinha and
 * GradeColuna found among the objects given to Map.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Grades;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionProdutoGrade : MapperBaseProjection<ProdutoGrade>
    {
        public override IEnumerable<ProdutoGrade> Get(IEnumerable<object[]> allObjs)
        {
            // Nulls and objects of other types are dropped, then one instance is kept for each Id.
            return
                allObjs.SelectMany(x => x).OfType<ProdutoGrade>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }

        public override ProdutoGrade Map(ProdutoGrade produtoGrade, params object[] objects)
        {
            // These lookups are not keyed, so the line and column come only from the objects
            // passed in for this grade.
            produtoGrade.GradeLinha = objects.To<GradeLinha>();
            produtoGrade.GradeColuna = objects.To<GradeColuna>();
            return produtoGrade;
        }
    }
}
