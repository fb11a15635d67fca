/*
 * Retrieves the kit registrations from Firebird. It runs the CadastrosQuery.Kit text through the
 * shared context with the kit mapper projection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.Kits;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class KitService : IKitService
    {
        private readonly FirebirdContext _firebirdContext;


        public KitService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<Kit>> ObterListaKits()
        {
            // The result is returned without filtering or ordering. Any ordering comes from the
            // SQL itself.
            var resultado = await _firebirdContext.QueryAsync<Kit>(
                CadastrosQuery.Kit,
                new MapperProjectionKit()
            );

            return resultado;
        }
    }
}
