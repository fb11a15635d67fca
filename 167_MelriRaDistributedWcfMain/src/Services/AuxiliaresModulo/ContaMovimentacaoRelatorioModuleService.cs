/*
 * Exposes the account-movement reports of the financial module as WCF operations, and each one
 * forwards its arguments to the application service with the injected identity added as the last
 * argument. Every operation declares the same Modulo and the Execucao right. Two operations await
 * the service task, and two return it unchanged. Three others call a service method that returns
 * its result synchronously and wrap that call in Task.Factory.StartNew.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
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
    /// InstanceContextMode.PerCall makes WCF build a new service object for each request, so the
    /// readonly fields belong to a single call and ConcurrencyMode.Multiple adds no sharing between
    /// requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class ContaMovimentacaoRelatorioModuleService : IContaMovimentacaoRelatorioModuleService
    {
        private readonly IContaMovimentacaoRelatorioAppService _contaMovimentacaoRelatorioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Neither dependency is checked for null here; a null identity would simply be passed
        /// along to the application service.
        /// </summary>
        public ContaMovimentacaoRelatorioModuleService(IContaMovimentacaoRelatorioAppService contaMovimentacaoRelatorioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _contaMovimentacaoRelatorioAppService = contaMovimentacaoRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// All seven operations declare identical Modulo and Direito values, so changing the right
        /// required for one report means editing only that method's attribute.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Financeiro_Contas_RelatoriosContas, Direito = (int)TipoPermissao.Execucao)]
        public async Task<FluxoContaDto> ObterFluxoConta(DateTime dataInicial, DateTime dataFinal, bool consolidado, string contaReferencia)
        {
            return await _contaMovimentacaoRelatorioAppService.ObterFluxoConta(dataInicial, dataFinal, consolidado, contaReferencia, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Financeiro_Contas_RelatoriosContas, Direito = (int)TipoPermissao.Execucao)]
        public Task<IEnumerable<LivroCaixaDto>> ObterLivroCaixa(
            DateTime dataInicial,
            DateTime dataFinal,
            IEnumerable<string> contasReferencia,
            string planoContaReferencia,
            string centroCustoReferencia,
            bool consolidado)
        {
            // The service task is returned as is, without await, so no state machine is built. An
            // exception thrown before that task exists leaves this method directly instead of
            // arriving inside a returned task.
            return _contaMovimentacaoRelatorioAppService.ObterLivroCaixa(dataInicial, dataFinal, contasReferencia, planoContaReferencia, centroCustoReferencia, consolidado, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Financeiro_Contas_RelatoriosContas, Direito = (int)TipoPermissao.Execucao)]
        public Task<IEnumerable<LivroCaixaResumoMensalDto>> ObterResumoMensalLivroCaixa(
            DateTime dataInicial,
            DateTime dataFinal,
            string contaReferencia,
            string planoContaReferencia,
            string centroCustoReferencia,
            bool consolidado)
        {
            // The service method returns the list synchronously, so StartNew runs it on the
            // current task scheduler, normally the thread pool. Any exception from the call is
            // stored in the returned task.
            return Task<IEnumerable<LivroCaixaResumoMensalDto>>.Factory.StartNew(() =>
            {
                return _contaMovimentacaoRelatorioAppService.ObterResumoMensalLivroCaixa(dataInicial, dataFinal, contaReferencia, planoContaReferencia, centroCustoReferencia, consolidado, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Financeiro_Contas_RelatoriosContas, Direito = (int)TipoPermissao.Execucao)]
        public async Task<ContaMovimentacaoDto> ObterContaMovimentacao(DateTime dataInicial, DateTime dataFinal, string contaReferencia, bool consolidado)
        {
            return await _contaMovimentacaoRelatorioAppService.ObterContaMovimentacao(dataInicial, dataFinal, contaReferencia, consolidado, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Financeiro_Contas_RelatoriosContas, Direito = (int)TipoPermissao.Execucao)]
        public Task<ResumoDiarioDto> ResumoDiario(DateTime data)
        {
            // Same wrapping as the monthly summary; only the single date and the identity are
            // passed.
            return Task<ResumoDiarioDto>.Factory.StartNew(() =>
            {
                return _contaMovimentacaoRelatorioAppService.ResumoDiario(data, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Financeiro_Contas_RelatoriosContas, Direito = (int)TipoPermissao.Execucao)]
        public Task<IEnumerable<ResumoFinanceiroDto>> ObterResumoFinanceiro(DateTime dataInicial, DateTime dataFinal, bool quarentaColunas)
        {
            // quarentaColunas is passed through unchanged; nothing here depends on its value.
            return Task<IEnumerable<ResumoFinanceiroDto>>.Factory.StartNew(() =>
            {
                return _contaMovimentacaoRelatorioAppService.ObterResumoFinanceiro(dataInicial, dataFinal, quarentaColunas, _usuarioIdentity);
            });
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Financeiro_Contas_RelatoriosContas, Direito = (int)TipoPermissao.Execucao)]
        public Task<IEnumerable<LivroCaixaDto>> ObterLivroCaixaComDadosEspeciePagamento(
           DateTime dataInicial,
           DateTime dataFinal,
           IEnumerable<string> contasReferencia,
           bool consolidado)
        {
            // Takes several account references like ObterLivroCaixa, but has no
            // planoContaReferencia or centroCustoReferencia filter. Like that method, it returns
            // the service task directly.
            return _contaMovimentacaoRelatorioAppService.ObterLivroCaixaComDadosEspeciePagamento(dataInicial, dataFinal, contasReferencia, consolidado, _usuarioIdentity);
        }
    }
}
