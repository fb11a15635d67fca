/*
 * Publishes two read operations under "cardapiosmobile", each returning a CardapioMobileDto list
 * for a versao the client supplies. Both pass versao and the injected user identity to
 * ICardapioAppService and return its ApiData envelope unchanged. They differ only in which service
 * method they call: ObterMobile or ObterMobilePedirMenu. PerCall instancing gives each request a
 * fresh controller, so the identity field belongs to one request only.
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
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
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
    [WebHttp(Endpoint = "cardapiosmobile")]
    public class CardapioController : ICardapioController
    {
        private readonly ICardapioAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public CardapioController(IUsuarioIdentity usuarioIdentity, ICardapioAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        /// <summary>
        /// versao is passed on untouched, including null or empty values. Any check or comparison
        /// against it is left to ObterMobile.
        /// </summary>
        public async Task<ApiData<IEnumerable<CardapioMobileDto>>> obter(string versao)
        {
            return await _appService.ObterMobile(versao, _usuarioIdentity);
        }

        /// <summary>
        /// Same flow as obter, but routed to ObterMobilePedirMenu, so this list comes from a
        /// separate service method with the same inputs.
        /// </summary>
        public async Task<ApiData<IEnumerable<CardapioMobileDto>>> obterPedirMenu(string versao)
        {
            return await _appService.ObterMobilePedirMenu(versao, _usuarioIdentity);
        }
    }
}
