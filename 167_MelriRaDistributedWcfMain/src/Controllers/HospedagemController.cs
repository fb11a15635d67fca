/*
 * Exposes hotel-stay operations for room cleaning, maintenance and occupancy as a WCF service by
 * handing each call to IHospedagemMobileAppService. The read operations pass their arguments
 * straight through. The two write operations also pass the caller's IUsuarioIdentity, which the
 * constructor receives along with the app service.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    /// <summary>
    /// PerCall gives each request a new controller instance, so the injected fields are not shared
    /// between requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttpAttribute(Endpoint = "hospedagens")]
    public class HospedagemController : IHospedagemController
    {
        private readonly IHospedagemMobileAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public HospedagemController(IHospedagemMobileAppService appService,
            IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        public ApiData<IEnumerable<HospedagemMobileDto>> ObterQuartosLimpeza()
        {
            return _appService.ObterQuartosLimpeza();
        }

        /// <summary>
        /// Both dates are forwarded as the raw strings received, with no parsing done here.
        /// </summary>
        public ApiData<IEnumerable<HospedagemMobileDto>> VerificarQuartosParaManutencao(string dataInicial, string dataFinal)
        {
            return _appService.VerificarQuartosParaManutencao(dataInicial, dataFinal);
        }

        /// <summary>
        /// Returns the app service's task without awaiting it, so its result or fault reaches the
        /// caller as produced.
        /// </summary>
        public Task<ApiData<HospedagemMobileDto>> AtualizarHistoricoSituacao(HospedagemMobileDto dto)
        {
            return _appService.AtualizarHistoricoSituacao(dto, _usuarioIdentity);
        }

        public ApiData<IEnumerable<HospedagemMobileDto>> ObterQuartosOcupadosPeriodo(string dataInicial, string dataFinal)
        {
            return _appService.ObterQuartosOcupadosPeriodo(dataInicial, dataFinal);
        }

        public Task<ApiData<HospedagemMobileDto>> AdicionarManutencao(HospedagemMobileDto dto)
        {
            return _appService.AdicionarManutencao(dto, _usuarioIdentity);
        }
    }
}
