/*
 * Reads one Compras through the injected FirebirdContext, using the command text of ComprasQuery.
 * Nothing is cached, so every call to ObterCompras queries again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class ComprasService : IComprasService
    {
        private readonly FirebirdContext _firebirdContext;

        public ComprasService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }        

        /// <summary>
        /// Builds a new ComprasQuery on each call; QueryAsync yields a single Compras, not a list.
        /// </summary>
        public async Task<Compras> ObterCompras()
            => await _firebirdContext.QueryAsync<Compras>(new ComprasQuery().SqlQuery().CommandText);
    }
}
