/*
 * Exposes the indirect-cost report over WCF. It declares the same module and Execucao right as the
 * direct-cost report and forwards the month range, the ativo flag and the injected identity to the
 * application service.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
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
    /// <summary>
    /// One instance is created per request, as in the other report services.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class CustoIndiretoRelatorioModuleService : ICustoIndiretoRelatorioModuleService
    {
        private readonly ICustoIndiretoRelatorioAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public CustoIndiretoRelatorioModuleService(ICustoIndiretoRelatorioAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Industria_Relatorios_PersonalizadosRelatoriosCustos, Direito = (int)TipoPermissao.Execucao)]
        public async Task<IEnumerable<CustoIndiretoDto>> ObterCustosIndiretos(DateTime mesAnoInicial, DateTime mesAnoFinal, bool ativo)
        {
            // mesAnoInicial and mesAnoFinal are full DateTime values passed as received; no
            // truncation to month and year happens here.
            return await _appService.ObterCustosIndiretos(mesAnoInicial, mesAnoFinal, ativo, _usuarioIdentity);
        }
    }
}
