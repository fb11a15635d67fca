/*
 * Reads the Integridade configuration from Firebird and keeps it on the instance, then builds the
 * custom-field list from it on demand. Both public methods go through CarregarConfiguracao, so the
 * query is skipped once _integridade holds a value, whichever method runs first. The custom-field
 * list is built once and reused after that.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Configuracoes;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;

namespace TalriBex.ServiceAdmG4.Services
{
    public class ConfiguracaoService : IConfiguracaoService
    {
        private readonly FirebirdContext _firebirdContext;

        private Integridade _integridade;
        private CampoPersonalizadoLista _campoPersonalizadoLista;

        public ConfiguracaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        private async Task CarregarConfiguracao()
        {
            if (_integridade.IsNotNull())
            {
                return;
            }

            _integridade = await _firebirdContext.QueryAsync<Integridade>(ConfiguracaoQuery.Configuracao);
        }

        public async Task<Integridade> ObterConfiguracao()
        {
            await CarregarConfiguracao();
            return _integridade;
        }

        public async Task<IEnumerable<CampoPersonalizado>> ObterListaCamposPersonalizados()
        {
            // The cached list is returned first so it is not rebuilt. Otherwise the configuration
            // has to be loaded before ProcessarCamposPersonalizados reads _integridade.
            if (_campoPersonalizadoLista.IsNotNull())
            {
                return _campoPersonalizadoLista.CamposPersonalizados;
            }

            await CarregarConfiguracao();

            _campoPersonalizadoLista = new CampoPersonalizadoLista();
            _campoPersonalizadoLista.ProcessarCamposPersonalizados(_integridade);

            return _campoPersonalizadoLista.CamposPersonalizados;
        }
    }
}
