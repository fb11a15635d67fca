/*
 * Gathers grid rows for the Grade mapper. Get flattens all row arrays, keeps only GradeLinha
 * objects and removes duplicates by Id, keeping the first. Map converts element 0 of each row to a
 * GradeLinha.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Objects.Grupos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionGradeLinha : MapperProjection<GradeLinha>
    {
        public override IEnumerable<GradeLinha> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<GradeLinha>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override IEnumerable<GradeLinha> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(x => x.FirstOrDefault()).Select(objs => objs.To<GradeLinha>()).ToList();
        }
    }
}
