/*
 * Fetches the issuing party (Emitente) through CadastrosQuery.Emitente and its projection mapper.
 * It returns only the first mapped row, or the default value when the query yields none. The query
 * runs on every call.
 */
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;

namespace TalriBex.ServiceAdmG4.Services
{
    public class EmitenteService : IEmitenteService
    {
        private readonly FirebirdContext _firebirdContext;

        public EmitenteService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<Emitente> ObterEmitente()
        {
            var emitentes = await _firebirdContext.QueryAsync<Emitente>(CadastrosQuery.Emitente, new MapperProjectionEmitente());

            return emitentes.FirstOrDefault();
        }
    }
}
