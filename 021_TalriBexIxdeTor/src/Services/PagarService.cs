/*
 * Reads one Pagar through the injected FirebirdContext, using the command text of PagarQuery.
 * Nothing is cached, so every call to ObterPagar queries again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class PagarService : IPagarService
    {
        private readonly FirebirdContext _firebirdContext;
        public PagarService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Builds a new PagarQuery on each call; QueryAsync yields a single Pagar, not a list.
        /// </summary>
        public async Task<Pagar> ObterPagar()
            => await _firebirdContext.QueryAsync<Pagar>(new PagarQuery().SqlQuery().CommandText);
    }
}
