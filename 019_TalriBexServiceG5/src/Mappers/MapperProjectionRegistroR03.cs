/*
 * Turns each query row into a RegistroR03 by converting the row's first element with To.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.RegistrosRz;


namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionRegistroR03 : MapperProjection<RegistroR03>
    {
        public override IEnumerable<RegistroR03> Map(IEnumerable<object[]> allObjs)
        {
            // FirstOrDefault gives null for an empty row. ToList converts every row once, before
            // returning.
            return allObjs.Select(x => x.FirstOrDefault()).Select(objs => objs.To<RegistroR03>()).ToList();
        }
    }
}
