/*
 * Exposes three WCF report operations: production orders, disassemblies, and the orders under a
 * parent order reference. All three carry the same Modulo 104 / Direito 36 demand. Each one runs a
 * synchronous application-service query on the thread pool through Task.Factory.StartNew and
 * awaits the result. The query is scoped by the user's IdEmpresa rather than by the whole identity
 * object.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// Because instances are per call, each lambda below reads _usuarioIdentity from the instance
    /// created for its own request.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class OrdemProducaoRelatorioModuleService : IOrdemProducaoRelatorioModuleService
    {
        private readonly IOrdemProducaoRelatorioAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public OrdemProducaoRelatorioModuleService(IOrdemProducaoRelatorioAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 104, Direito = 36)]
        public async Task<IEnumerable<OrdemProducaoRelatorioDto>> ObterOrdensProducaoAsync(string produtoProduzidoReferencia, System.DateTime dataInicial, System.DateTime dataFinal, int codigoSituacao)
        {
            // StartNew with a lambda that returns the list gives a Task of that list. Awaiting it
            // rethrows any exception from the app service inside this method, where the
            // class-level error handler attribute sits.
            return await Task.Factory.StartNew(() => _appService.ObterOrdensProducao(produtoProduzidoReferencia, dataInicial, dataFinal, codigoSituacao, _usuarioIdentity.IdEmpresa));
        }

        [Permissao(SecurityAction.Demand, Modulo = 104, Direito = 36)]
        public async Task<IEnumerable<DesmontagemRelatorioDto>> ObterDesmontagensAsync(string produtoProduzidoReferencia, string ordemProducaoReferencia, DateTime dataInicial,
            DateTime dataFinal, bool pesquisarDataInicial)
        {
            // The criteria keep their contract order and IdEmpresa is appended last. The two
            // leading parameters are both strings, so swapping them would compile yet filter on
            // the wrong reference.
            return await Task.Factory.StartNew(() => _appService.ObterDesmontagens(produtoProduzidoReferencia, ordemProducaoReferencia, dataInicial, dataFinal, pesquisarDataInicial, 
                _usuarioIdentity.IdEmpresa));
        }

        [Permissao(SecurityAction.Demand, Modulo = 104, Direito = 36)]
        public async Task<IEnumerable<OrdemProducaoDto>> ObterOrdensProducaoPorOrdemProducaoReferenciaParentAsync(string ordemProducaoReferenciaParent)
        {
            // The app-service result is used as the list itself. If it were a Task, StartNew would
            // wrap it twice and the await would not match the declared return type.
            return await Task.Factory.StartNew(() => _appService.ObterOrdensProducaoPorOrdemProducaoReferenciaParentAsync(ordemProducaoReferenciaParent, 
                _usuarioIdentity.IdEmpresa));
        }
    }
}
