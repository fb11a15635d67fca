/*
 * Exposes one WCF report operation that passes a date range, a date-filter type, a status code and
 * a person reference to the application service, together with the current user's identity. It
 * returns that service's list of OrcamentoIndustriaRelatorioDto.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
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
    /// PerCall gives each request a fresh instance, so the two injected fields are never shared
    /// between requests. Multiple lets WCF dispatch calls concurrently.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class OrcamentoIndustriaRelatorioModuleService : IOrcamentoIndustriaRelatorioModuleService
    {
        private readonly IOrcamentoIndustriaRelatorioAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public OrcamentoIndustriaRelatorioModuleService(IOrcamentoIndustriaRelatorioAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 100, Direito = 36)]
        public async Task<IEnumerable<OrcamentoIndustriaRelatorioDto>> ObterOrcamentosIndustria(DateTime dataInicial, DateTime dataFinal, int tipoFiltroData, int codigoSituacao,
            string pessoaReferencia)
        {
            // The whole identity object is handed over, and the app service's own task is awaited
            // directly, with no Task.Factory.StartNew hop like the other report services use.
            return await _appService.ObterOrcamentosIndustria(dataInicial, dataFinal, tipoFiltroData, codigoSituacao, pessoaReferencia, _usuarioIdentity);
        }
    }
}
