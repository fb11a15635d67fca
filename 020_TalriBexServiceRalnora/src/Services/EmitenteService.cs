/*
 * Runs EmitenteQuery against Firebird and returns the mapped Emitente. Nothing is cached, so each
 * call queries the database.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;

namespace TalriBex.ServiceRalnora.Services
{
    public class EmitenteService : IEmitenteService
    {
        private readonly FirebirdContext _firebirdContext;
        public EmitenteService(FirebirdContext firebirdContext)
            => _firebirdContext = firebirdContext;

        public async System.Threading.Tasks.Task<Emitente> ObterEmitente()
        {
            var emitenteSql = new EmitenteQuery().SqlQuery();
            var emitente = await _firebirdContext.QueryAsync<Emitente>(emitenteSql.CommandText);

            return emitente;
        }
    }
}
