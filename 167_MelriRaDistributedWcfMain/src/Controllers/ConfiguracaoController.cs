/*
 * Returns the mobile configuration under "configuracoes" as a single ConfiguracaoMobileDto rather
 * than a list. The one operation passes the injected user identity to
 * IConfiguracaoMobileAppService.Obter and returns the resulting ApiData envelope without change.
 * PerCall instancing creates a controller per request, so both readonly fields are set once in the
 * constructor and used by that request alone.
 */
using System;
using System.Threading.Tasks;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Distributed.Wcf.Core.Filters;
using MelriRa.Distributed.Wcf.Core.Attributes.Authorization;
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
using MelriRa.Infrastructure.Crosscutting.Identity.Authentication;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Exceptions.BusinessException.MobileDevicesModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Services;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "configuracoes")]
    public class ConfiguracaoController : IConfiguracaoController
    {
        private readonly IConfiguracaoMobileAppService _configuracaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ConfiguracaoController(IConfiguracaoMobileAppService configuracaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _configuracaoAppService = configuracaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Any exception thrown by the service surfaces through the awaited task. Nothing is caught
        /// or replaced with a default here.
        /// </summary>
        public async Task<ApiData<ConfiguracaoMobileDto>> Obter()
        {
            return await _configuracaoAppService.Obter(_usuarioIdentity);
        }
    }
}
