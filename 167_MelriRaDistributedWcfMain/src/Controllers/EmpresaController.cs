/*
 * Returns the EmpresaMobileDto list under "empresas" through a single parameterless operation. It
 * awaits IEmpresaMobileAppService.Obter and returns its ApiData envelope unchanged. No user
 * identity is injected, so nothing about the caller is passed to the service. PerCall instancing
 * gives each request its own controller instance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Collections;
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
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Core.Contracts.Configuracoes;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "empresas")]
    public class EmpresaController : IEmpresaController
    {
        /// <summary>
        /// Despite the field name, this holds the IEmpresaMobileAppService; Obter is its only use.
        /// </summary>
        private readonly IEmpresaMobileAppService _pessoaAppService;

        public EmpresaController(IEmpresaMobileAppService pessoaAppService)
        {
            _pessoaAppService = pessoaAppService;
        }

        public async Task<ApiData<IEnumerable<EmpresaMobileDto>>> Obter()
        {
            return await _pessoaAppService.Obter();
        }
    }
}
