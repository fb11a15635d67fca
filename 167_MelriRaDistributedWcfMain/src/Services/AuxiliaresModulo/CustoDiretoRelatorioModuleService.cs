/*
 * Exposes one direct-cost report over WCF. ObterCustos declares the Execucao right on the industry
 * cost-report module and awaits the application service, passing the date range, the ativo flag
 * and the identity injected for the call.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class CustoDiretoRelatorioModuleService : ICustoDiretoRelatorioModuleService
    {
        private readonly ICustoDiretoRelatorioAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// The identity is injected per instance, and with PerCall that means once per request.
        /// </summary>
        public CustoDiretoRelatorioModuleService(ICustoDiretoRelatorioAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Industria_Relatorios_PersonalizadosRelatoriosCustos, Direito = (int)TipoPermissao.Execucao)]
        public async Task<IEnumerable<CustoDto>> ObterCustos(DateTime dataInicial, DateTime dataFinal, bool ativo)
        {
            // Awaiting instead of returning the task unwraps the service result or exception and
            // rewraps it in this method's own task.
            return await _appService.ObterCustos(dataInicial, dataFinal, ativo, _usuarioIdentity);
        }
    }
}
