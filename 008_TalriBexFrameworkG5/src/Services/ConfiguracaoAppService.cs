/*
 * Loads the configuration list once, projects it into a single ConfiguracaoConversao and keeps the
 * result, so later calls on the same instance skip the fetch.
 */
using System;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.FrameworkG5.Projections.Configuracoes;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class ConfiguracaoAppService : IConfiguracaoAppService
    {
        private readonly IConfiguracaoService _configuracaoService;
        /// <summary>
        /// Cached result, null until a call finishes with a non-null projection.
        /// </summary>
        private ConfiguracaoConversao _configuracaoConversao;

        public ConfiguracaoAppService(IConfiguracaoService configuracaoService)
        {
            _configuracaoService = configuracaoService;
        }


        /// <summary>
        /// If the fetch throws or the projection returns null, nothing is stored and the next call
        /// fetches again.
        /// </summary>
        public async Task<ConfiguracaoConversao> ObterConfiguracao()
        {
            if (_configuracaoConversao != null)
                return _configuracaoConversao;
            var configuracoes = _configuracaoService.ObterListaDeConfiguracoes();
            _configuracaoConversao = ConfiguracaoProjection.ProjectModelAsConversao(await configuracoes);
            return _configuracaoConversao;
        }
    }
}
