/*
 * Serves three read operations under "menusrapidomobile". Each takes a versao from the client and
 * passes it with the injected user identity to IMenuRapidoAppService. obter and obterPedirMenu
 * return MenuRapidoMobileDto lists from ObterMobile and ObterMobilePedirMenu. obterGruposPedirMenu
 * returns GrupoMenuRapidoPedirMenuMobileDto lists from ObterGruposMobilePedirMenu. The controller
 * adds no logic: each ApiData envelope from the service is returned as is, and PerCall instancing
 * gives each request its own instance.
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
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Identity.Authentication;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Management;
using MelriRa.Application.Main.Dto.Systems;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "menusrapidomobile")]
    public class MenuRapidoController : IMenuRapidoController
    {
        private readonly IMenuRapidoAppService _rapidoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public MenuRapidoController(IUsuarioIdentity usuarioIdentity, IMenuRapidoAppService rapidoAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _rapidoAppService = rapidoAppService;
        }

        /// <summary>
        /// versao is not parsed or checked here, so null or empty values reach ObterMobile
        /// unchanged.
        /// </summary>
        public async Task<ApiData<IEnumerable<MenuRapidoMobileDto>>> obter(String versao)
        {
            return await _rapidoAppService.ObterMobile(versao, _usuarioIdentity);
        }

        /// <summary>
        /// Same inputs as obter, but the list comes from the separate ObterMobilePedirMenu service
        /// method.
        /// </summary>
        public async Task<ApiData<IEnumerable<MenuRapidoMobileDto>>> obterPedirMenu(String versao)
        {
            return await _rapidoAppService.ObterMobilePedirMenu(versao, _usuarioIdentity);
        }

        /// <summary>
        /// Shares its name pattern with obterPedirMenu but has its own result type,
        /// GrupoMenuRapidoPedirMenuMobileDto, built by ObterGruposMobilePedirMenu from the same
        /// versao and identity.
        /// </summary>
        public async Task<ApiData<IEnumerable<GrupoMenuRapidoPedirMenuMobileDto>>> obterGruposPedirMenu(String versao)
        {
            return await _rapidoAppService.ObterGruposMobilePedirMenu(versao, _usuarioIdentity);
        }
    }
}
