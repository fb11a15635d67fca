/*
 * Takes the Uf objects from flattened query rows, dropping other types and nulls, and keeps the
 * first one for each Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Ufs;

namespace TalriBex.ServiceG5.Mappers.Base.Ufs
{
    public class MapperProjectionUf : MapperBaseProjection<Uf>
    {
        public override IEnumerable<Uf> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<Uf>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
