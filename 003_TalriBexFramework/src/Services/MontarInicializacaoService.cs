/*
 * Starts a conversion for a given system type. It first records the type in the shared
 * InformacaoPadrao, then awaits the app service's initialization script for that same type, so the
 * type is already set when the script runs.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarInicializacaoService : IMontarInicializacaoService
    {
        private readonly IInicializacaoAppService _inicializacaoAppService;
        public MontarInicializacaoService(IInicializacaoAppService inicializacaoAppService)
        {
            _inicializacaoAppService = inicializacaoAppService;
        }
        public async Task IniciarConversao(string tipoSistema)
        {
            InformacaoPadrao.Init().SetarTipoSistema(tipoSistema);

            await _inicializacaoAppService.ExecutarScriptInicializacao(tipoSistema);
        }
    }
}
