/*
 * Collects distinct EnderecoEletronico objects from query rows; the class does no Map override, so
 * it only removes duplicates by Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Pessoas
{
    public class MapperProjectionEnderecoEletronico : MapperBaseProjection<EnderecoEletronico>
    {
        public override IEnumerable<EnderecoEletronico> Get(IEnumerable<object[]> allObjs)
        {
            // OfType skips nulls and values of other types, and within each Id group only the
            // first instance is kept.
            return allObjs.SelectMany(x => x).OfType<EnderecoEletronico>()
                             .GroupBy(x => x.Id)
                             .Select(x => x.FirstOrDefault());

        }
    }
}
