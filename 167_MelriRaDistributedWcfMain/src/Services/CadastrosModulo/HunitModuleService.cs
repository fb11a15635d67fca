/*
 * Exposes the Hunit integration operations as a WCF service. Each operation forwards its arguments
 * to the injected IHunitAppService, and every operation except InativarReserva also passes the
 * caller's IUsuarioIdentity. The class holds no state beyond the two injected references. WCF
 * builds a new instance for every call, so the operations need no particular call order.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Package;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Portal;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Room;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall gives each request its own instance, so the Multiple concurrency setting does not
    /// make two requests share these fields.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class HunitModuleService : IHunitModuleService
    {
        private readonly IHunitAppService _hunitAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Neither dependency is checked for null here, so a missing one only shows up when an
        /// operation calls into it.
        /// </summary>
        public HunitModuleService(IHunitAppService hunitAppService,
                                 IUsuarioIdentity usuarioIdentity)
        {
            _hunitAppService = hunitAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The app service's task is returned without awaiting, so the caller receives that same
        /// task and its list of strings directly.
        /// </summary>
        public Task<IEnumerable<string>> EnviarQuartosAsync(IEnumerable<string> agrupamentosReferencia, EnviarQuartosHunitPeriodoDto enviarQuartosHunitPeriodo, bool sincronizarTarifas)
        {
            return _hunitAppService.EnviarQuartosAsync(agrupamentosReferencia, enviarQuartosHunitPeriodo, sincronizarTarifas, _usuarioIdentity);
        }

        public async Task<RoomRateRs> ObterQuartosSincronizadosHunit()
        {
            return await _hunitAppService.ObterQuartosSincronizadosHunit(_usuarioIdentity);
        }

        public async Task<IEnumerable<ReservaHunitDto>> ObterReservasPendentesHunit(PesquisaDto pesquisa)
        {
            return await _hunitAppService.ObterReservasPendentesHunit(_usuarioIdentity, pesquisa);
        }

        /// <summary>
        /// The check-in and check-out times are forwarded unchanged along with the reservation, and
        /// the stay records come back from the app service.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> GerarHospedagemHunit(ReservaHunitDto reserva, System.DateTime horaCheckIn, System.DateTime horaCheckOut)
        {
            return await _hunitAppService.GerarHospedagemHunit(reserva, horaCheckIn, horaCheckOut, _usuarioIdentity);
        }

        public async Task<IEnumerable<HospedagemDto>> ConfirmarModificacao(ReservaHunitDto reserva)
        {
            return await _hunitAppService.ConfirmarModificacao(reserva, _usuarioIdentity);
        }

        /// <summary>
        /// Only the reservation id is forwarded, with no user identity, and the task is returned
        /// without awaiting.
        /// </summary>
        public Task InativarReserva(string idReserva)
        {
            return _hunitAppService.InativarReserva(idReserva);
        }

        public async Task<PortalRs> ObterPortaisIntegradosHunit()
        {
            return await _hunitAppService.ObterPortaisIntegradosHunit(_usuarioIdentity);
        }

        public async Task<PackageRs> ObterPendenciasAtualizacaoHunit()
        {
            return await _hunitAppService.ObterPendenciasAtualizacaoHunit(_usuarioIdentity);
        }


    }
}
