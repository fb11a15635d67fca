/*
 * Returns a completed task whose result is a null ConfiguracaoConversao, so code awaiting it
 * receives null rather than an empty configuration object.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Configuracoes;

namespace TalriBex.Framework.AppServices.Default
{
    public class ConfiguracaoDefaultAppService : IConfiguracaoAppService
    {
        public Task<ConfiguracaoConversao> ObterConfiguracao()
        {
            return Task.FromResult((ConfiguracaoConversao)null);
        }
    }
}
