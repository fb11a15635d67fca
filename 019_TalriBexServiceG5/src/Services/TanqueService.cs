/*
 * Loads fuel tanks together with their pumps from Firebird. Pumps are read first and grouped by
 * tank, and that grouping is then given to the tank mapper so that each tank can be paired with
 * its pumps.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.TanquesBombas;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class TanqueService : ITanqueService
    {
        private readonly FirebirdContext _firebirdContext;

        public TanqueService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Tanque>> ObterListaDeTanques()
        {
            // ToLookup groups the pumps by TanqueId. A lookup returns an empty sequence for a tank
            // id that has no pumps instead of throwing. This query has to complete before the tank
            // query.
            var bombas = (await _firebirdContext.QueryAsync<Bomba>(CadastrosQuery.Bomba, new MapperProjectionBomba())).ToLookup(b => b.TanqueId);
            var tanques = await _firebirdContext.QueryAsync<Tanque>(CadastrosQuery.Tanque, new MapperProjectionTanque(bombas));
            return tanques;
        }
    }
}
