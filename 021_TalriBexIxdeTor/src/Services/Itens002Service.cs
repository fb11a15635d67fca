/*
 * Reads one Itens002 through the injected FirebirdContext, using the command text of
 * Itens002Query. Nothing is cached, so every call queries again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class Itens002Service : IItens002Service
    {
        private readonly FirebirdContext _firebirdContext;
        public Itens002Service(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Builds a new Itens002Query on each call; QueryAsync yields a single Itens002, not a
        /// list.
        /// </summary>
        public async Task<Itens002> ObterItens002()
            => await _firebirdContext.QueryAsync<Itens002>(new Itens002Query().SqlQuery().CommandText);
    }
}
