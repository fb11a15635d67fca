/*
 * Converts the first element of each query row to an Impressora and returns the results as a list,
 * one per row, with no merging by Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Impressoras;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionImpressora : MapperProjection<Impressora>
    {
        public override IEnumerable<Impressora> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs.Select(x => x.FirstOrDefault()).Select(objs => objs.To<Impressora>()).ToList();
        }
    }
}
