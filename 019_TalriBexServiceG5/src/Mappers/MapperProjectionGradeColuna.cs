/*
 * Gets grid columns from query rows. Get scans every element of every row, keeps the GradeColuna
 * instances and returns one per Id, taking the first one found. Map converts the first element of
 * each row.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Grades;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionGradeColuna : MapperProjection<GradeColuna>
    {
        public override IEnumerable<GradeColuna> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<GradeColuna>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override IEnumerable<GradeColuna> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(x => x.FirstOrDefault()).Select(objs => objs.To<GradeColuna>()).ToList();
        }
    }
}
