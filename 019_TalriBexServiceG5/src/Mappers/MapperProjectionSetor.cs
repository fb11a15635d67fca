/*
 * Turns each query row into a Setor by converting the row's first element with To.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Setores;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionSetor : MapperProjection<Setor>
    {
        public override IEnumerable<Setor> Map(IEnumerable<object[]> allObjs)
        {
            // FirstOrDefault gives null for an empty row. ToList converts every row once.
            return allObjs.Select(x => x.FirstOrDefault()).Select(objs => objs.To<Setor>()).ToList();
        }
    }
}
