/*
 * Reads the G5 configuration rows from Firebird using ConfiguracaoQuery.Configuracao and
 * MapperProjectionConfiguracao.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.ConfiguracoesG5;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class ConfiguracaoService : IConfiguracaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public ConfiguracaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Returns every row the query yields as a Configuracoes sequence; the service makes no
        /// selection of its own, so picking a single configuration is left to the caller.
        /// </summary>
        public async Task<IEnumerable<Configuracoes>> ObterListaDeConfiguracoes()
        {
            return await _firebirdContext.QueryAsync(ConfiguracaoQuery.Configuracao, new MapperProjectionConfiguracao());
        }
    }
}
