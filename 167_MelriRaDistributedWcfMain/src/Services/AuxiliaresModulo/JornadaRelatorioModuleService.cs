/*
 * Serves the jornada summary over WCF by forwarding the given jornada reference, together with the
 * caller's company id, to the application service that the constructor receives.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives each request its own instance, so the injected fields are never shared between
    /// calls, and Multiple lets those calls run in parallel.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class JornadaRelatorioModuleService : IJornadaRelatorioModuleService
    {
        private readonly IJornadaRelatorioAppService _jornadaRelatorioAppService;
        /// <summary>
        /// Only its IdEmpresa is read, once per call.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public JornadaRelatorioModuleService(IJornadaRelatorioAppService jornadaRelatorioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _jornadaRelatorioAppService = jornadaRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Retorna os dados do resumo da jornada
        /// </summary>
        /// <param name="jornadaReferencia">Referencia da jornada</param>
        /// <returns>Os dados do resumo da jornada</returns>
        public async Task<ResumoJornadaDto> ObterResumoJornada(string jornadaReferencia)
        {
            // Only the company id is forwarded, not the whole identity, and the awaited result is
            // returned unchanged.
            return await _jornadaRelatorioAppService.ObterResumoJornada(jornadaReferencia, _usuarioIdentity.IdEmpresa);
        }


    }
}
