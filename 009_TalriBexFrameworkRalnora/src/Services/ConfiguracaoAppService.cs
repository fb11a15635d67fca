/*
 * Returns the configuration model built by ConfiguracaoProjection, wrapped in a task to satisfy
 * the asynchronous interface.
 */
using TalriBex.Database;
using TalriBex.Database.Hbm;
using TalriBex.Database.Hbm.GrupoConfiguracao;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.FrameworkRalnora.Projections.Configuracoes;
using TalriBex.ServiceRalnora.Objects.Configuracoes;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class ConfiguracaoAppService : IConfiguracaoAppService
    {
        public async Task<ConfiguracaoConversao> ObterConfiguracao()
        {
            // The projection runs synchronously before Task.FromResult wraps it, so the await
            // never yields. Any exception it throws surfaces to callers as a faulted task.
            return await Task.FromResult(ConfiguracaoProjection.ProjectModelAsConversao());
        }
    }
}
