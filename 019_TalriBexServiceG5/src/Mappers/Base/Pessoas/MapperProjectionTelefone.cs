/*
 * Reduces the objects in query rows to distinct Telefone instances by Id; the class does no Map
 * override.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Pessoas
{
    public class MapperProjectionTelefone : MapperBaseProjection<Telefone>
    {
        public override IEnumerable<Telefone> Get(IEnumerable<object[]> allObjs)
        {
            // The result is lazy, and the first Telefone seen for each Id is the one returned.
            return allObjs.SelectMany(x => x).OfType<Telefone>()
                               .GroupBy(x => x.Id)
                               .Select(x => x.FirstOrDefault());
        }
    }
}
