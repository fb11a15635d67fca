/*
 * Issues and revokes tokens over REST at the "auth" endpoint by forwarding to IAuthAppService.
 * WcfServiceWebHttpFactory installs no authentication manager on any type whose name contains
 * "AuthController". That lets these operations be reached by a client that does not yet hold a
 * token.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "auth")]
    public class AuthController : IAuthController
    {
        private readonly IAuthAppService _authAppService;

        public AuthController(IPessoaAppService pessoaAppService, IAuthAppService authAppService)
        {
            _authAppService = authAppService;
        }

        public async Task<ApiData<string>> ObterToken(IdentityMobileDto identity)
        {

            return await _authAppService.Autenticar(identity);
        }

        /// <summary>
        /// Unlike ObterToken, this runs synchronously and returns the service result directly.
        /// </summary>
        public ApiData<bool> LogOff(string token)
        {
            return _authAppService.LogOff(token);
        }
    }
}
