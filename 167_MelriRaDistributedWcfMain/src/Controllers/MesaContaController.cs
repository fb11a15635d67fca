/*
 * Serves a single table or tab to mobile clients under "mesas-contas". It parses the number from
 * the request and asks the mobile application service for that record on behalf of the current
 * user, with a new instance handling each call.
 */
using System;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using SimpleInjector;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "mesas-contas")]
    public class MesaContaController : IMesaContaController
    {
        private readonly IMesaContaMobileAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public MesaContaController(IMesaContaMobileAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        public async Task<ApiData<MesaContaMobileDto>> Obter(string numeroMesaConta)
        {
            // Convert.ToInt64 maps a null number to 0 and throws FormatException for text such as
            // "12a", so bad input fails before the service is reached.
            return await _appService.Obter(Convert.ToInt64(numeroMesaConta), _usuarioIdentity);
        }
    }
}
