/*
 * Exposes Turno operations for mobile clients as a WCF service, created per call with concurrent
 * calls allowed. Each method passes its DTO, if any, and the caller's identity to the Turno
 * application service. AbrirTurno and FecharTurno return the service's Task directly.
 * ObterTurnoAberto, ObterImpresso, RegistrarSuprimento, RegistrarSangria and ImprimirSuprimento
 * run synchronously and return ApiData straight away.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "turnos")]
    public class TurnoController : ITurnoController
    {
        private readonly ITurnoMobileAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public TurnoController(ITurnoMobileAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }


        public ApiData<TurnoMobileDto> ObterTurnoAberto()
        {
            return _appService.ObterTurnoAberto(_usuarioIdentity);
        }

        /// <summary>
        /// The Task is returned without await. Any fault therefore surfaces to WCF when the Task
        /// completes, not inside this method.
        /// </summary>
        public Task<ApiData<TurnoMobileDto>> AbrirTurno(TurnoMobileDto dto)
        {
            return _appService.AbrirTurno(dto, _usuarioIdentity);
        }

        public Task<ApiData<TurnoMobileDto>> FecharTurno(TurnoMobileDto dto)
        {
            return _appService.FecharTurno(dto, _usuarioIdentity);
        }

        public ApiData<MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao> ObterImpresso(TurnoMobileImpressaoDto dto)
        {
            return _appService.ObterImpresso(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Registering returns an Impressao result, the same type that ObterImpresso and
        /// ImprimirSuprimento return.
        /// </summary>
        public ApiData<MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao> RegistrarSuprimento(TurnoSuprimentoMobileDto dto)
        {
            return _appService.RegistrarSuprimento(dto, _usuarioIdentity);
        }

        public ApiData<MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao> RegistrarSangria(TurnoSangriaMobileDto dto)
        {
            return _appService.RegistrarSangria(dto, _usuarioIdentity);
        }

        public ApiData<MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao> ImprimirSuprimento(TurnoSuprimentoMobileDto dto)
        {
            return _appService.ImprimirSuprimento(dto, _usuarioIdentity);
        }
    }
}
