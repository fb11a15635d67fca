/*
 * Reads one Receber through the injected FirebirdContext, using the command text of ReceberQuery.
 * Nothing is cached, so every call to ObterReceber queries again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class ReceberService : IReceberService
    {
        private readonly FirebirdContext _firebirdContext;

        public ReceberService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Builds a new ReceberQuery on each call; QueryAsync yields a single Receber, not a list.
        /// </summary>
        public async Task<Receber> ObterReceber()
            => await _firebirdContext.QueryAsync<Receber>(new ReceberQuery().SqlQuery().CommandText);
    }
}
