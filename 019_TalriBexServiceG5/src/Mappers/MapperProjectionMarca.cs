/*
 * Converts element 0 of each query row to a Marca and returns the results as a list; duplicate
 * rows give duplicate results because nothing groups them by Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Marcas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionMarca : MapperProjection<Marca>
    {
        public override IEnumerable<Marca> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(x => x.FirstOrDefault()).Select(objs => objs.To<Marca>()).ToList();
        }
    }
}
