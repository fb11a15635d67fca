/*
 * Pages through KitMobileDto records under "kits" for the current user. Obter converts pagina to
 * short, registros to int and lastTs through HelperString.ToTimeSpan. It passes those values with
 * the injected identity to IKitMobileAppService.Obter and returns its ApiData envelope. PerCall
 * instancing keeps the identity field scoped to one request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Collections;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Filters;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Repositories.Mobile;
using MelriRa.Domain.Main.Entities.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Enums.Mobiles;
using MelriRa.Domain.Main.Repositories;
using MelriRa.Domain.Main.Entities;
using MelriRa.Domain.Main.Entities.ContasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "kits")]
    public class KitController : IKitController
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IKitMobileAppService _appService;

        public KitController(IUsuarioIdentity usuarioIdentity, IKitMobileAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        public async Task<ApiData<IEnumerable<KitMobileDto>>> Obter(string pagina, string registros, string lastTs)
        {
            // Convert.ToInt16 and Convert.ToInt32 turn null into 0. They throw on text such as
            // "abc" or on values past their range, e.g. "33000" for pagina. Such failures stop the
            // request before the service runs.
            return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros), HelperString.ToTimeSpan(lastTs), _usuarioIdentity);
        }
    }
}
