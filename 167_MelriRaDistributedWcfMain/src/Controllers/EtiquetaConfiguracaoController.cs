/*
 * Reads and saves EtiquetaConfiguracaoMobileDto records under "etiqueta-configuracao". Obter lists
 * them through ObterMobile with no user context. Salvar passes the posted DTO together with the
 * injected user identity, so only the write path carries the caller. Both await
 * IEtiquetaConfiguracaoAppService and return its ApiData envelope unchanged, and PerCall
 * instancing keeps the identity field per request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Collections;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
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
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "etiqueta-configuracao")]
    public class EtiquetaConfiguracaoController : IEtiquetaConfiguracaoController
    {
        private readonly IEtiquetaConfiguracaoAppService _etiquetaConfiguracaoAppService;
        /// <summary>
        /// Used only by Salvar; Obter does not pass it to the service.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public EtiquetaConfiguracaoController(IEtiquetaConfiguracaoAppService etiquetaConfiguracaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _etiquetaConfiguracaoAppService = etiquetaConfiguracaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        public async Task<ApiData<IEnumerable<EtiquetaConfiguracaoMobileDto>>> Obter()
        {
            return await _etiquetaConfiguracaoAppService.ObterMobile();
        }

        /// <summary>
        /// The dto is not checked here, so a null or incomplete body reaches Salvar as is. The
        /// returned envelope holds the single DTO the service gives back, not a list.
        /// </summary>
        public async Task<ApiData<EtiquetaConfiguracaoMobileDto>> Salvar(EtiquetaConfiguracaoMobileDto dto)
        {
            return await _etiquetaConfiguracaoAppService.Salvar(dto, _usuarioIdentity);
        }
    }
}
