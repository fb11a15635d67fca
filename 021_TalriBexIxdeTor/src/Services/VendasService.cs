/*
 * Reads one Vendas through the injected FirebirdContext, using the command text of VendasQuery.
 * Nothing is cached, so every call to ObterVendas queries again.
 */
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class VendasService : IVendasService
    {
        private readonly FirebirdContext _firebirdContext;

        public VendasService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Builds a new VendasQuery on each call; QueryAsync yields a single Vendas, not a list.
        /// </summary>
        public async Task<Vendas> ObterVendas()
            => await _firebirdContext.QueryAsync<Vendas>(new VendasQuery().SqlQuery().CommandText);
    }
}
