/*
 * Converts raw rows into Vendedor objects and keeps only those whose Nome is neither null nor
 * empty.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionVendedor : MapperProjection<Vendedor>
    {
        public override IEnumerable<Vendedor> Map(IEnumerable<object[]> allObjs)
        {
            // ToList materializes the result, so conversion and filtering run once, here.
            return allObjs.Select(objs => objs.To<Vendedor>()).Where(v => v.Nome.IsNotNullOrEmpty()).ToList();
        }
    }
}
