/*
 * Serves physical-stock report queries over WCF. It runs synchronous application-service methods
 * on the thread pool and awaits them. Each operation demands the Relatorio right on the
 * RelatorioSaldosEstoqueFisico module and appends the caller's company id, read from the injected
 * identity, as the final argument, so every query is tied to one company. All other parameters
 * pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Modules;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Direitos = MelriRa.Infrastructure.Crosscutting.Enum.Direitos;
using Modules = MelriRa.Infrastructure.Crosscutting.Enum.Module;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class EstoqueFisicoRelatorioModuleService : IEstoqueFisicoRelatorioModuleService
    {
        private readonly IEstoqueFisicoRelatorioAppService _appService;
        /// <summary>
        /// Only its IdEmpresa is read, once per operation.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public EstoqueFisicoRelatorioModuleService(IEstoqueFisicoRelatorioAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.RelatorioSaldosEstoqueFisico, Direito = (int)Direitos.Relatorio)]
        public async Task<IEnumerable<ProdutoEstoqueFisicoDto>> ObterProdutosPorEstoqueFisicoAsync(string estoqueFisicoReferencia)
        {
            // Task.Factory.StartNew moves the blocking call onto a thread-pool thread so that
            // there is a task to await. The lambda reads _usuarioIdentity.IdEmpresa when it runs,
            // not when the task is created.
            return await Task.Factory.StartNew(() => _appService.ObterProdutosPorEstoqueFisico(estoqueFisicoReferencia, _usuarioIdentity.IdEmpresa));
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.RelatorioSaldosEstoqueFisico, Direito = (int)Direitos.Relatorio)]
        public async Task<IEnumerable<ProdutoEstoqueFisicoDto>> ObterHistoricoProdutoPorEstoqueFisicoAsync(string produtoReferencia ,DateTime dataInicial, DateTime dataFinal, 
                                                                                           int tipoHistoricoEstoqueFisico)
        {
            // The date bounds and the integer history type are forwarded without any validation
            // here.
            return await Task.Factory.StartNew(() => _appService.ObterHistoricoProdutoPorEstoqueFisico(produtoReferencia, dataInicial, dataFinal, tipoHistoricoEstoqueFisico, _usuarioIdentity.IdEmpresa));
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.RelatorioSaldosEstoqueFisico, Direito = (int)Direitos.Relatorio)]
        public async Task<IEnumerable<EstoqueFisicoMovimentacaoInternaRelatorioDto>> ObterMovimentacoesInternasAsync(string produtoReferencia, string estoqueFisicoReferencia, bool estoqueFisicoOrigem, DateTime dataInicial, DateTime dataFinal)
        {
            // estoqueFisicoOrigem is forwarded unchanged alongside the stock reference. What it
            // changes in the query is decided by the application service.
            return await Task.Factory.StartNew(() => _appService.ObterMovimentacoesInternas(produtoReferencia, estoqueFisicoReferencia, estoqueFisicoOrigem, dataInicial, dataFinal, _usuarioIdentity.IdEmpresa));
        }
    }
}
