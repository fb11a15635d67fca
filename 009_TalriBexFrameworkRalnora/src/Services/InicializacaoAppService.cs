/*
 * Passes the tipoSistema string unchanged to IInicializacaoService. The returned task completes
 * when that service's script run completes.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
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
            // No validation happens here, so a null or unknown tipoSistema reaches the service as
            // given.
            await _inicializacaoService.ExecutarScriptInicializacao(tipoSistema);
        }
    }
}
