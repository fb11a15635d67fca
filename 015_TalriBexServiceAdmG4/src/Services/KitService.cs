/*
 * Loads kits through CadastrosQuery.Kit and MapperProjectionKit, passing "Codigo, Kit" as the
 * third argument of QueryAsync. The mapped Kits sequence is returned as it is; nothing is cached,
 * so every call goes to the database.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.Kit;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;

namespace TalriBex.ServiceAdmG4.Services
{
    public class KitService : IKitService
    {
        private readonly FirebirdContext _firebirdContext;

        public KitService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Kits>> ObterListaDeKits()
        {
            var kits = await _firebirdContext.QueryAsync<Kits>(CadastrosQuery.Kit, new MapperProjectionKit(), "Codigo, Kit");

            return kits;
        }
    }
}
