/*
 * Projects query rows into distinct GradeItem entities and attaches to each the GradeColuna and
 * GradeLinha found among the objects given to Map.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Grades;

namespace TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa
{
    public class MapperProjectionGradeItem : MapperBaseProjection<GradeItem>
    {
        public override IEnumerable<GradeItem> Get(IEnumerable<object[]> allObjs)
        {
            return
                allObjs.SelectMany(x => x).OfType<GradeItem>().GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
        }

        public override GradeItem Map(GradeItem gradeItem, params object[] objects)
        {
            // Neither lookup filters by Id, so the column and line come only from the objects
            // passed in for this item.
            gradeItem.GradeColuna = objects.To<GradeColuna>();
            gradeItem.GradeLinha = objects.To<GradeLinha>();

            return gradeItem;
        }
    }
}
