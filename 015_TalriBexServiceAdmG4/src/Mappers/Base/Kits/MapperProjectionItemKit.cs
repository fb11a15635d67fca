/*
 * Converts raw query rows into IteKits objects, one object per row, using the To<IteKits> helper.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Kit;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers.Base.Kits
{
    public class MapperProjectionItemKit : MapperBaseProjection<IteKits>
    {
        public override IEnumerable<IteKits> Get(IEnumerable<object[]> allObjs)
        {
            // Select is lazy, so rows are converted only when the caller enumerates the result.
            return allObjs.Select(a => a.To<IteKits>());
        }
    }
}
