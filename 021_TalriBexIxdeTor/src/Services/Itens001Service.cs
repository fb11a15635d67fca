/*
 * Reads one Itens001 through the injected FirebirdContext, using the command text of
 * Itens001Query. Nothing is cached, so every call to ObterItens001 queries again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class Itens001Service : IItens001Service
    {
        private readonly FirebirdContext _firebirdContext;

        public Itens001Service(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }        

        /// <summary>
        /// Builds a new Itens001Query on each call; QueryAsync yields a single Itens001, not a
        /// list.
        /// </summary>
        public async Task<Itens001> ObterItens001()
            => await _firebirdContext.QueryAsync<Itens001>(new Itens001Query().SqlQuery().CommandText);
    }
}
