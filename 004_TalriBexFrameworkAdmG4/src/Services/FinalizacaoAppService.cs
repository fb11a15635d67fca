/*
 * Passes a system type string straight to IFinalizacaoService to run its finalization script.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class FinalizacaoAppService : IFinalizacaoAppService
    {
        private readonly IFinalizacaoService _finalizacaoService;

        public FinalizacaoAppService(IFinalizacaoService finalizacaoService)
        {
            _finalizacaoService = finalizacaoService;
        }

        public async Task ExecutarScriptFinalizacao(string tipoSistema)
        {
            // tipoSistema goes through unchanged. Awaiting makes the returned task complete only
            // after the service's task does, and any exception the service throws propagates to
            // the caller.
            await _finalizacaoService.ExecutarScriptFinalizacao(tipoSistema);
        }
    }
}
