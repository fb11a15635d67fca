/*
 * Exposes the WCF report operations for payments and receipts: open, settled, by person and
 * status, by competência date, full lists, card receipts, and receipts by seller. Each method
 * forwards its criteria to the app-service method of the same name. It inserts the caller's
 * identity, only its IdEmpresa, or nothing, at the position that method expects. The first eight
 * operations return the task from Task.Factory.StartNew around a synchronous query; the last five
 * await a task the app service already returns.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// Each request gets its own instance and injected fields, so no state crosses requests even
    /// when WCF runs calls concurrently.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PagamentoRecebimentoRelatorioModuleService : IPagamentoRecebimentoRelatorioModuleService
    {
        private readonly IPagamentoRecebimentoRelatorioAppService _pagamentoRecebimentoRelatorioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PagamentoRecebimentoRelatorioModuleService(IPagamentoRecebimentoRelatorioAppService pagamentoRecebimentoRelatorioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _pagamentoRecebimentoRelatorioAppService = pagamentoRecebimentoRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Every Pagamento operation in this class demands Modulo 37 / Direito 36.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 36)]
        public Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDePagamentosEmAberto(DateTime dataInicial, DateTime dataFinal, bool consolidado, int especie)
        {
            // This method is not async, so the StartNew task is returned as is. An exception from
            // the app service is stored in that task and seen by whoever awaits it, not thrown
            // here. The identity goes after the dates, before consolidado and especie.
            return Task.Factory.StartNew(() => _pagamentoRecebimentoRelatorioAppService.ObterListaDePagamentosEmAberto(dataInicial, dataFinal, _usuarioIdentity, consolidado, especie));
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 36)]
        public Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDePagamentosQuitados(DateTime dataInicial, DateTime dataFinal, bool consolidado)
        {
            return Task.Factory.StartNew(() => _pagamentoRecebimentoRelatorioAppService.ObterListaDePagamentosQuitados(dataInicial, dataFinal, _usuarioIdentity, consolidado));
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 36)]
        public Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDePagamentosPorPessoaESituacao(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal,
            string planoContaReferencia, string centroCustoReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, bool consolidado, string tipoSegmentacaoReferencia)
        {
            // Many arguments of the same type sit side by side: three reference strings, then two
            // CodigoDescricaoDto. The identity goes between situacao and consolidado. A reorder
            // here would still compile but would filter on the wrong fields.
            return Task.Factory.StartNew(() => _pagamentoRecebimentoRelatorioAppService.ObterListaDePagamentosPorPessoaESituacao(pessoaReferencia, dataInicial, dataFinal, planoContaReferencia, 
                centroCustoReferencia, tipoFiltroData, situacao, _usuarioIdentity, consolidado, tipoSegmentacaoReferencia));
        }

        /// <summary>
        /// The receipt operations from here through the competência one demand Modulo 70 / Direito
        /// 1. ObterListaRecebimentos and the card and seller reports use 38 / 36 instead.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosEmAberto(DateTime dataInicial, DateTime dataFinal, string contaReferencia, bool consolidado,
            int especie)
        {
            return Task.Factory.StartNew(() => _pagamentoRecebimentoRelatorioAppService.ObterListaDeRecebimentosEmAberto(dataInicial, dataFinal, contaReferencia, _usuarioIdentity, consolidado,
                especie));
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosQuitados(DateTime dataInicial, DateTime dataFinal, bool consolidado, string contaReferencia)
        {
            // The contract order is (consolidado, contaReferencia), and the app service takes the
            // identity before both. For example, the call (d1, d2, true, "C1") is forwarded as
            // (d1, d2, identity, true, "C1").
            return Task.Factory.StartNew(() => _pagamentoRecebimentoRelatorioAppService.ObterListaDeRecebimentosQuitados(dataInicial, dataFinal, _usuarioIdentity, consolidado, contaReferencia));
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosPorPessoaESituacao(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal,
            string planoContaReferencia, string centroCustoReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, bool consolidado, string contaReferencia,
            string tipoSegmentacaoReferencia)
        {
            // This has the same layout as the payment variant, with contaReferencia added between
            // consolidado and tipoSegmentacaoReferencia. Both are strings, so the compiler does
            // not check their order.
            return Task.Factory.StartNew(() => _pagamentoRecebimentoRelatorioAppService.ObterListaDeRecebimentosPorPessoaESituacao(pessoaReferencia, dataInicial, dataFinal, planoContaReferencia,
                centroCustoReferencia, tipoFiltroData, situacao, _usuarioIdentity, consolidado, contaReferencia, tipoSegmentacaoReferencia));
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosQuitadosPorDataCompetencia(DateTime dataInicial, DateTime dataFinal)
        {
            // Only the date range is passed, so neither the identity nor IdEmpresa reaches the app
            // service for this query.
            return Task.Factory.StartNew(() => _pagamentoRecebimentoRelatorioAppService.ObterListaDeRecebimentosQuitadosPorDataCompetencia(dataInicial, dataFinal));
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 36)]
        public Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDePagamentosQuitadosPorDataCompetencia(DateTime dataInicial, DateTime dataFinal)
        {
            // Like its receipt counterpart, this passes no user context, only the two dates.
            return Task.Factory.StartNew(() => _pagamentoRecebimentoRelatorioAppService.ObterListaDePagamentosQuitadosPorDataCompetencia(dataInicial, dataFinal));
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 36)]
        public async Task<IEnumerable<PagamentoRecebimentoRelatorioDto>> ObterListaPagamentos(DateTime dataInicial, DateTime dataFinal, 
            CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, bool consolidado, string contaReferencia)
        {
            // The app service already returns a Task here, so it is awaited directly instead of
            // being wrapped in StartNew.
            return await _pagamentoRecebimentoRelatorioAppService.ObterListaPagamentos(dataInicial, dataFinal, tipoFiltroData, situacao, _usuarioIdentity, consolidado, contaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 38, Direito = 36)]
        public async Task<IEnumerable<PagamentoRecebimentoRelatorioDto>> ObterListaRecebimentos(DateTime dataInicial, DateTime dataFinal, 
            CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, bool consolidado, string contaReferencia)
        {
            // This mirrors ObterListaPagamentos argument for argument, but sits behind the Modulo
            // 38 demand.
            return await _pagamentoRecebimentoRelatorioAppService.ObterListaRecebimentos(dataInicial, dataFinal, tipoFiltroData, situacao, _usuarioIdentity, consolidado, contaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 38, Direito = 36)]
        public async Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosCartao(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, CodigoDescricaoDto tipoFiltroData,
            CodigoDescricaoDto tipoFiltroOperacao, bool consolidado)
        {
            // The identity is inserted between tipoFiltroOperacao and consolidado. That keeps the
            // contract's order on either side, so both CodigoDescricaoDto filters stay in place.
            return await _pagamentoRecebimentoRelatorioAppService.ObterListaDeRecebimentosCartao(dataInicial, dataFinal, pessoaReferencia, tipoFiltroData, tipoFiltroOperacao, _usuarioIdentity, consolidado);
        }

        [Permissao(SecurityAction.Demand, Modulo = 38, Direito = 36)]
        public async Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterRelatorioRecebimentosPorVendedor(string vendedorReferencia, DateTime dataInicial, DateTime dataFinal, 
            CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, string contaReferencia)
        {
            // Only IdEmpresa is passed, and it goes last, after contaReferencia. This report takes
            // no consolidado flag.
            return await _pagamentoRecebimentoRelatorioAppService.ObterRelatorioRecebimentosPorVendedor(vendedorReferencia, dataInicial, dataFinal, tipoFiltroData, situacao, contaReferencia, _usuarioIdentity.IdEmpresa);
        }
    }
}
