/*
 * Reads the emitter record from Firebird as one TEmitente. Nothing is cached, so each call to
 * ObterEmitente runs the query again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesNorronor.Objects.Pessoas;
using TalriBex.ServicesNorronor.Queries.Pessoas;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class EmitenteService : IEmitenteService
    {
        private readonly FirebirdContext _firebirdContext;

        public EmitenteService(FirebirdContext firebirdContext) => _firebirdContext = firebirdContext;

        /// <summary>
        /// A fresh EmitenteQuery is built on every call, and only its CommandText is passed to the
        /// context.
        /// </summary>
        public async Task<TEmitente> ObterEmitente() =>
            await _firebirdContext.QueryAsync<TEmitente>(new EmitenteQuery().SqlQuery().CommandText);
    }
}
