/*
 * Declares an asynchronous fetch of one ConfiguracaoConversao object, not a list.
 */
using TalriBex.Framework.Models.Configuracoes;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IConfiguracaoAppService
    {
        Task<ConfiguracaoConversao> ObterConfiguracao();
    }
}
