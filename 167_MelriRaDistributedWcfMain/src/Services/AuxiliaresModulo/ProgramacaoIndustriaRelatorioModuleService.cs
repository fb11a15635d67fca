/*
 * Exposes two industrial-programming report queries as a WCF service by passing each request's
 * arguments to an injected application service, together with the current user identity. Each
 * operation runs the synchronous application call on a task started with Task.Factory.StartNew and
 * awaits its result. The service contract stays asynchronous while the query itself still blocks
 * the thread that runs it.
 */
using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// Per-call instancing builds a new instance for every request, so the two injected fields are
    /// never shared between requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ProgramacaoIndustriaRelatorioModuleService : IProgramacaoIndustriaRelatorioModuleService
    {
        private readonly IProgramacaoIndustriaRelatorioAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ProgramacaoIndustriaRelatorioModuleService(IProgramacaoIndustriaRelatorioAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 104, Direito = 36)]
        public async Task<System.Collections.Generic.IEnumerable<ImpressoProgramacaoDto>> ObterProgramacoes(DateTime dataInicial, DateTime dataFinal, int tipoData, int codigoSituacao)
        {
            // Awaiting the started task lets any exception thrown by the application service
            // surface through this method.
            return await Task.Factory.StartNew(() => _appService.ObterProgramacoes(dataInicial, dataFinal, tipoData, codigoSituacao, _usuarioIdentity));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 104, Direito = 36)]
        public async Task<System.Collections.Generic.IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto>> ObterMateriasPrimasOrdensProducao(DateTime dataInicial, DateTime dataFinal, int codigoSituacao)
        {
            // Unlike ObterProgramacoes, no date-type argument is passed on; only the date range,
            // situation code and identity.
            return await Task.Factory.StartNew(() => _appService.ObterMateriasPrimasOrdensProducao(dataInicial, dataFinal, codigoSituacao, _usuarioIdentity));
        }
    }
}
