/*
 * Passes the requested system type to the initialization service, which runs the startup script.
 * The string is forwarded unchanged, with no check here for null or empty values.
 */
namespace TalriBex.FrameworkAdmG4.Services
{
    using Framework.AppServices.Interfaces;
    using ServiceAdmG4.Services.Interfaces;
    using System.Threading.Tasks;

    public class InicializacaoAppService : IInicializacaoAppService
    {
        private readonly IInicializacaoService _inicializacaoService;

        public InicializacaoAppService(IInicializacaoService inicializacaoService)
        {
            _inicializacaoService = inicializacaoService;
        }

        public async Task ExecutarScriptInicializacao(string tipoSistema)
        {
            await _inicializacaoService.ExecutarScriptInicializacao(tipoSistema);
        }
    }
}
