/*
 * Passes a startup-script request from the app layer to IInicializacaoService unchanged.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.FrameworkSic.Services
{
    public class InicializacaoAppService : IInicializacaoAppService
    {
        private readonly IInicializacaoService _inicializacaoService;

        public InicializacaoAppService(IInicializacaoService inicializacaoService)
        {
            _inicializacaoService = inicializacaoService;
        }

        public async Task ExecutarScriptInicializacao(string tipoSistema)
        {
            // Awaiting makes this task finish only when the script task does and carries its
            // exceptions to the caller. tipoSistema is forwarded without checks.
            await _inicializacaoService.ExecutarScriptInicializacao(tipoSistema);
        }
    }
}
