/*
 * Fetches ConfiguracaoDeEmail records from Firebird with ConfiguracaoQuery.ConfiguracaoEmail and
 * its projection mapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.GerenciadorDeEmail;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class EmailModeloService : IEmailModeloService
    {
        private readonly FirebirdContext _firebirdContext;

        public EmailModeloService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Awaits the query once per call with a new MapperProjectionConfiguracaoDeEmail and
        /// returns each mapped row in the order the query yields it.
        /// </summary>
        public async Task<IEnumerable<ConfiguracaoDeEmail>> ObterListaEmailModelos()
        {
            return await _firebirdContext.QueryAsync(ConfiguracaoQuery.ConfiguracaoEmail, new MapperProjectionConfiguracaoDeEmail());
        }
    }
}
