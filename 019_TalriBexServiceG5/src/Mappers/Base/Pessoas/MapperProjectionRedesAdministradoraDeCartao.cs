/*
 * Gathers RedeAdministradoraCartao objects from query rows and keeps one per Id; the class sets no
 * related objects.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Pessoas
{
    public class MapperProjectionRedesAdministradoraDeCartao : MapperBaseProjection<RedeAdministradoraCartao>
    {
        public override IEnumerable<RedeAdministradoraCartao> Get(IEnumerable<object[]> allObjs)
        {
            // Entries of other types are skipped, and when two rows share an Id only the earlier
            // instance survives.
            return allObjs.SelectMany(x => x).OfType<RedeAdministradoraCartao>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }
    }
}
