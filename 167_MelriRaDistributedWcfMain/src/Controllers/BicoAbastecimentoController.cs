/*
 * Serves one read operation under the endpoint segment "posto/bicos" that returns the
 * BicoMobileDto list for the current user. Nothing is filtered or mapped here. The injected user
 * identity goes unchanged to IPostoCombustivelMobileAppService.ObterBicos, and the ApiData
 * envelope that call builds is returned as is. With InstanceContextMode.PerCall each request gets
 * its own instance, so the readonly fields are never shared between requests even though
 * ConcurrencyMode is Multiple.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Collections;
using MelriRa.Application.Core.Contracts.PostosModulo;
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
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PostoMobile;
using MelriRa.Infrastructure.Crosscutting.Exceptions.Posto.PostoBico;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Identity.Authentication;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Exceptions.BusinessException.MobileDevicesModulo;
using MelriRa.Application.Core.Services;
using MelriRa.Distributed.Wcf.Core.Attributes.Authorization;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "posto/bicos")]
    public class BicoAbastecimentoController : IBicoAbastecimentoController
    {
        /// <summary>
        /// Identity of the calling user, handed to ObterBicos on every call so the service decides
        /// what this caller sees.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IPostoCombustivelMobileAppService _appService;

        public BicoAbastecimentoController(IUsuarioIdentity usuarioIdentity, IPostoCombustivelMobileAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        /// <summary>
        /// Awaits the service and returns its envelope untouched. Any exception from ObterBicos
        /// propagates through the returned task, because nothing is caught here.
        /// </summary>
        public async Task<ApiData<IEnumerable<BicoMobileDto>>> Obter()
        {
            return await _appService.ObterBicos(_usuarioIdentity);
        }
    }
}
