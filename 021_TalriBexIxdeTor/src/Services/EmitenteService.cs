/*
 * Reads one Emitente through the injected FirebirdContext, using the command text of
 * EmitenteQuery. Nothing is cached, so every call to ObterEmitente queries again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class EmitenteService : IEmitenteService
    {
        private readonly FirebirdContext _firebirdContext;

        public EmitenteService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }        

        /// <summary>
        /// Builds a new EmitenteQuery on each call; QueryAsync yields a single Emitente, not a
        /// list.
        /// </summary>
        public async Task<Emitente> ObterEmitente()
            => await _firebirdContext.QueryAsync<Emitente>(new EmitenteQuery().SqlQuery().CommandText);
    }
}
