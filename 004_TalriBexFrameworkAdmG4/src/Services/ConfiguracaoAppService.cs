/*
 * Reads the configuration from IConfiguracaoService and returns it projected into a
 * ConfiguracaoConversao.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.FrameworkAdmG4.Projections.Configuracoes;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class ConfiguracaoAppService : IConfiguracaoAppService
    {
        private readonly IConfiguracaoService _configuracaoService;

        public ConfiguracaoAppService(IConfiguracaoService configuracaoService)
        {
            _configuracaoService = configuracaoService;
        }

        public async Task<ConfiguracaoConversao> ObterConfiguracao()
        {
            var result = await _configuracaoService.ObterConfiguracao();

            // The projection runs synchronously, and Task.FromResult wraps its value in an
            // already-completed task, so the await returns that same object at once.
            return await Task.FromResult(ConfiguracaoProjection.ProjectModelAsConversao(result));
        }
    }
}
