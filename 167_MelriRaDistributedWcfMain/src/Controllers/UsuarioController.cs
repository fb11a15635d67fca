/*
 * Exposes one WCF operation for mobile clients that returns the UsuarioMobileDto2 list from the
 * user application service. The service is created per call with concurrent calls allowed, and it
 * carries no caller identity.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "usuarios")]
    public class UsuarioController : IUsuarioController
    {
        private readonly IUsuarioMobileAppService _usuarioAppService;

        public UsuarioController(IUsuarioMobileAppService usuarioAppService)
        {
            _usuarioAppService = usuarioAppService;
        }

        public async Task<ApiData<IEnumerable<UsuarioMobileDto2>>> Obter()
        {
            // The arguments 1 and int.MaxValue are fixed here, so callers of Obter cannot choose
            // them.
            return await _usuarioAppService.Obter(1, int.MaxValue);
        }
    }
}
