/*
 * Exposes reporting queries over movements and tax summaries as service operations, each
 * forwarding its arguments to IMovimentacaoRelatorioAppService. The constructor receives the
 * caller's identity and the application service. All operations but two pass that identity along
 * with the forwarded call. ObterDadosRelatorioTotalMovimentadoPorCfop passes only its IdEmpresa,
 * and ObterResumoPorMovimentacao passes none. Operations differ in how they produce their result:
 * most wrap a synchronous app-service call in Task.Factory.StartNew, some return or await a task
 * the app service already produces, and one runs synchronously. No state is kept between calls
 * beyond the two injected references, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.Services;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall builds a new instance for each request, so the two readonly fields are not shared
    /// between concurrent calls, even though ConcurrencyMode.Multiple lets the dispatcher run calls
    /// in parallel. The two further attributes come from the project's core WCF library and apply
    /// to every operation in the class.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MovimentacaoRelatorioModuleService : IMovimentacaoRelatorioModuleService
    {
        /// <summary>
        /// Target of every operation: the class holds no report logic of its own and only adapts
        /// arguments and the calling convention before delegating here.
        /// </summary>
        private readonly IMovimentacaoRelatorioAppService _movimentacaoRelatorioAppService;
        /// <summary>
        /// Forwarded whole to most app-service calls and reduced to IdEmpresa in one, so results
        /// depend on the caller as well as on the explicit parameters.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies are stored without null checks, so a null argument only shows up as a
        /// NullReferenceException when an operation runs. For StartNew-based operations that
        /// exception arrives inside the returned task.
        /// </summary>
        public MovimentacaoRelatorioModuleService(IUsuarioIdentity usuarioIdentity, IMovimentacaoRelatorioAppService movimentacaoRelatorioAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _movimentacaoRelatorioAppService = movimentacaoRelatorioAppService;
        }

        /// <summary>
        /// Parameter order differs from the app-service signature because _usuarioIdentity is
        /// inserted after dataFinal, so any added or reordered parameter must keep both lists
        /// aligned. The two optional strings default to null and pass through unchanged.
        /// </summary>
        public Task<IEnumerable<MovimentacaoRelatorioBaseDto>> ObterMovimentacoesPorTipoMovimentacao(string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao
            , DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia, bool naoMostrarMovimentacaoItemFinanceiro, string numeroFabricacao = null, string informacaoPesquisaCampoPersonalizado = null)
        {
            // StartNew queues the synchronous app-service call on the current task scheduler (the
            // thread pool when none is set) and returns at once. Any exception it throws is stored
            // in the task and surfaces when the caller awaits it or reads Result.
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterMovimentacoesPorTipoMovimentacao(pessoaReferencia, situacaoMovimentacao, origemPesquisaMovimentacao, dataInicial, dataFinal, _usuarioIdentity, consolidado, vendedorReferencia, codigoTipoFiltro, naturezaOperacao, mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, tipoSegmentacaoReferencia, naoMostrarMovimentacaoItemFinanceiro, numeroFabricacao, informacaoPesquisaCampoPersonalizado));
        }

        /// <summary>
        /// uf is forwarded unchanged, and the identity follows it as the fourth forwarded argument
        /// rather than going last.
        /// </summary>
        public Task<IEnumerable<MovimentacaoRelatorioBaseDto>> ObterMovimentacoesPorTipoMovimentacaoComDadosDifal(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto uf, bool consolidado, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, bool naoMostrarMovimentacaoItemFinanceiro)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterMovimentacoesPorTipoMovimentacaoComDadosDifal(dataInicial, dataFinal, uf, _usuarioIdentity, consolidado, codigoTipoFiltro, naturezaOperacao, mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, naoMostrarMovimentacaoItemFinanceiro));
        }

        /// <summary>
        /// Here the identity is appended last, after origemMovimentacao, unlike the two operations
        /// above.
        /// </summary>
        public Task<ResumoPisCofinsDto> ObterItensMovimentadosPorTipoMovimento(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal
            , int codigoTipoFiltroData, int cstPisCofins, int naturezaOperacao, int origemMovimentacao)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterItensMovimentadosPorTipoMovimento(tipoMovimento, dataInicial, dataFinal, codigoTipoFiltroData, cstPisCofins, naturezaOperacao, origemMovimentacao, _usuarioIdentity));
        }

        public Task<IEnumerable<TotalizacaoPorNcmDto>> ObterTotalizacaoPorNcm(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterTotalizacaoPorNcm(tipoMovimento, dataInicial, dataFinal, codigoTipoFiltroData, _usuarioIdentity));
        }

        /// <summary>
        /// The enum value and codigoSituacao are forwarded as given, with no validation in this
        /// layer, and the identity goes last.
        /// </summary>
        public Task<IEnumerable<RankingMovimentacaoPorProdutoDto>> ObterRankingMovimentacoesPorProdutos(TipoMovimentacao tipoMovimentacao, DateTime dataInicial, DateTime dataFinal, int codigoSituacao)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterRankingMovimentacoesPorProdutos(tipoMovimentacao, dataInicial, dataFinal, codigoSituacao, _usuarioIdentity));
        }

        public Task<IEnumerable<TotalizacaoPorEcfDto>> ObterTotalizacaoPorEcf(DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterTotalizacaoPorEcf(dataInicial, dataFinal, _usuarioIdentity));
        }

        public Task<IEnumerable<RelacaoDeNotasFiscaisDto>> ObterRelacaoDeNotasFiscais(int codigoTipoFiltro, DateTime dataInicial, DateTime dataFinal, TipoMovimentacao tipoMovimentacao)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterRelacaoDeNotasFiscais(codigoTipoFiltro, dataInicial, dataFinal, tipoMovimentacao, _usuarioIdentity));
        }

        /// <summary>
        /// numeroFabricacao follows the identity in the forwarded call, so the app service receives
        /// null whenever the client omits it.
        /// </summary>
        public Task<IEnumerable<ApuracaoSintegraDto>> ObterApuracoesSintegra(DateTime dataInicial, DateTime dataFinal, string numeroFabricacao = null)
        {
            return Task.Factory.StartNew(() => _movimentacaoRelatorioAppService.ObterApuracoesSintegra(dataInicial, dataFinal, _usuarioIdentity, numeroFabricacao));
        }

        public Task<IEnumerable<RelacaoNotaEntradaDto>> ObterRelacaoNotasEntrada(int codigoTipoFiltro, DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterRelacaoNotasEntrada(codigoTipoFiltro, dataInicial, dataFinal, _usuarioIdentity));
        }

        /// <summary>
        /// Returns a single ApuracaoIcmsDto rather than a sequence.
        /// ObterApuracoesIcmsPorMovimentacao returns the same DTO type and adds an
        /// operacaoFiscalReferencia filter.
        /// </summary>
        public Task<ApuracaoIcmsDto> ObterApuracoesIcms(DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() => _movimentacaoRelatorioAppService.ObterApuracoesIcms(dataInicial, dataFinal, _usuarioIdentity));
        }

        public Task<IEnumerable<ApuracaoSistematicaAtacadistaDto>> ObterApuracoesSistematicaAtacadista(DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() => _movimentacaoRelatorioAppService.ObterApuracoesSistematicaAtacadista(dataInicial, dataFinal, _usuarioIdentity));
        }

        public Task<ApuracaoIcmsDto> ObterApuracoesIcmsPorMovimentacao(DateTime dataInicial, DateTime dataFinal, string operacaoFiscalReferencia)
        {
            return Task.Factory.StartNew(() => _movimentacaoRelatorioAppService.ObterApuracoesIcmsPorMovimentacao(dataInicial, dataFinal, operacaoFiscalReferencia, _usuarioIdentity));
        }

        public Task<ApuracaoPisCofinsDto> ObterApuracoesPisCofins(DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterApuracoesPisCofins(dataInicial, dataFinal, _usuarioIdentity));
        }

        /// <summary>
        /// No StartNew here because the app service already returns a Task, which is handed back as
        /// is. An exception thrown before that task exists therefore propagates synchronously to
        /// the dispatcher instead of through the task.
        /// </summary>
        public Task<ResumoDiarioPorCfopDto> ObterTotalizacaoCfopPorDia(CodigoDescricaoDto origem, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData)
        {
            return
                _movimentacaoRelatorioAppService.ObterTotalizacaoCfopPorDia(origem, dataInicial, dataFinal,
                    codigoTipoFiltroData, _usuarioIdentity);
        }

        /// <summary>
        /// Uses the same direct pass-through as the per-day CFOP operation. saida and consolidado
        /// keep their own positions, and the identity goes last.
        /// </summary>
        public Task<IEnumerable<ItemResumoPorCfopDto>> ObterTotalizacaoCfop(bool saida, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, bool consolidado)
        {
            return
                _movimentacaoRelatorioAppService.ObterTotalizacaoCfop(saida, dataInicial, dataFinal,
                    codigoTipoFiltroData, operacaoFiscalReferencia, consolidado, _usuarioIdentity);
        }

        /// <summary>
        /// The async/await around the app-service task means any exception, even one thrown
        /// synchronously by the app service, ends up in the returned task. The element type is
        /// qualified in full as Application.Main.Dto.Movimentacoes.CartaCorrecaoDto.
        /// </summary>
        public async Task<IEnumerable<Application.Main.Dto.Movimentacoes.CartaCorrecaoDto>> ObterCartasCorrecao(DateTime dataInicial, DateTime dataFinal, int situacao)
        {
            return await _movimentacaoRelatorioAppService.ObterCartasCorrecao(dataInicial, dataFinal, situacao, _usuarioIdentity);
        }

        /// <summary>
        /// The only synchronous operation: it blocks the dispatching thread until the app service
        /// returns and has no Task wrapper.
        /// </summary>
        public ResumoPisCofinsDto ObterResumoPisCofinsDiario(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, int cstPisCofins, int naturezaOperacao)
        {
            return _movimentacaoRelatorioAppService.ObterResumoPisCofinsDiario(tipoMovimento, dataInicial, dataFinal, codigoTipoFiltroData, cstPisCofins, naturezaOperacao, _usuarioIdentity);
        }

        /// <summary>
        /// Forwards to DocumentosFiscaisEletronicosSemXml. The operation name and the app-service
        /// method name differ, so search by the latter when tracing this report.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoSemXmlDto>> NotasFiscaisConsumidorEletronicaSemXml(DateTime dataInicial, DateTime dataFinal)
        {
            return await _movimentacaoRelatorioAppService.DocumentosFiscaisEletronicosSemXml(dataInicial, dataFinal, _usuarioIdentity);
        }

        /// <summary>
        /// Awaiting the StartNew task yields the same result as returning it directly, but adds a
        /// state machine. operacaoFiscalReferencia and tributacaoFederalReferencia are passed
        /// before the identity.
        /// </summary>
        public async Task<IEnumerable<ItemRelatorioApuracaoPisCofinsBaseDto>> ObterItensApuracaoPisCofins(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, string tributacaoFederalReferencia)
        {
            return await Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterItensApuracaoPisCofins(tipoMovimento, dataInicial, dataFinal, codigoTipoFiltroData,operacaoFiscalReferencia, 
                    tributacaoFederalReferencia, _usuarioIdentity));
        }

        /// <summary>
        /// The detailed variant has the same parameters and forwarding order as the previous
        /// operation; only the app-service method and the element type differ.
        /// </summary>
        public async Task<IEnumerable<ItemRelatorioApuracaoPisCofinsBaseDetalhadoDto>> ObterItensApuracaoPisCofinsDetalhado(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, string tributacaoFederalReferencia)
        {
            return await Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterItensApuracaoPisCofinsDetalhado(tipoMovimento, dataInicial, dataFinal, codigoTipoFiltroData, operacaoFiscalReferencia, 
                    tributacaoFederalReferencia, _usuarioIdentity));
        }

        /// <summary>
        /// Forwards no identity, so the app-service result here is driven only by
        /// movimentacaoReferencia and tipoPrecoCusto.
        /// </summary>
        public async Task<MovimentacaoRelatorioBaseDto> ObterResumoPorMovimentacao(string movimentacaoReferencia, int tipoPrecoCusto)
        {
            return await Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterResumoPorMovimentacao(movimentacaoReferencia, tipoPrecoCusto));
        }

        /// <summary>
        /// Passes only _usuarioIdentity.IdEmpresa instead of the whole identity. That property is
        /// read on the calling thread before the app-service task is awaited.
        /// </summary>
        public async Task<DadosRelatorioTotalMovimentadoPorCfopDto> ObterDadosRelatorioTotalMovimentadoPorCfop(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacao, CodigoDescricaoDto origem)
        {
            return
                await _movimentacaoRelatorioAppService.ObterDadosRelatorioTotalMovimentadoPorCfop(dataInicial, dataFinal, situacao,
                    origem,
                    _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Stock and financial filters arrive as two separate flags here, where the movement
        /// queries above take a single combined flag. produtoServicoReferencia is forwarded just
        /// before the identity.
        /// </summary>
        public async Task<IEnumerable<ItensMovimentadosPorOrigemDto>> ObterItensMovimentadosPorOrigem(bool consolidado, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacao, CodigoDescricaoDto origem, CodigoDescricaoDto tributacao, int naturezaOperacao, int precoCusto, bool mostrarSomenteComOperacaoQueGerouEstoque, bool mostrarSomenteComOperacaoQueGerouFinanceiro, string produtoServicoReferencia)
        {
            return await Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterItensMovimentadosPorOrigem(consolidado, dataInicial, dataFinal,
                    situacao, origem, tributacao, naturezaOperacao, precoCusto, mostrarSomenteComOperacaoQueGerouEstoque, mostrarSomenteComOperacaoQueGerouFinanceiro, produtoServicoReferencia, _usuarioIdentity));
        }

        /// <summary>
        /// Same shape as the per-origin query without precoCusto and the two flags. departamento
        /// follows naturezaOperacao and precedes the identity.
        /// </summary>
        public async Task<IEnumerable<ItensMovimentadosPorOrigemDto>> ObterItensMovimentadosPorDepartamento(bool consolidado, DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto situacao, CodigoDescricaoDto origem, CodigoDescricaoDto tributacao, int naturezaOperacao, string departamento)
        {
            return await Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterItensMovimentadosPorDepartamento(consolidado, dataInicial, dataFinal,
                    situacao, origem, tributacao, naturezaOperacao, departamento, _usuarioIdentity));
        }

        /// <summary>
        /// Same parameters and order as ObterMovimentacoesPorTipoMovimentacao, minus
        /// informacaoPesquisaCampoPersonalizado. The identity again sits after dataFinal in the
        /// forwarded call, so both signatures must change together.
        /// </summary>
        public Task<IEnumerable<TicketMedioRelatorioDto>> ObterDadosTicketMedioPorTipoMovimentacao(string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao, DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia, bool naoMostrarMovimentacaoItemFinanceiro, string numeroFabricacao = null)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterDadosTicketMedioPorTipoMovimentacao(pessoaReferencia, situacaoMovimentacao, origemPesquisaMovimentacao, dataInicial, dataFinal, _usuarioIdentity, consolidado, vendedorReferencia, codigoTipoFiltro, naturezaOperacao, mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, tipoSegmentacaoReferencia, naoMostrarMovimentacaoItemFinanceiro, numeroFabricacao));
        }

        /// <summary>
        /// Item-level counterpart of the previous operation with identical arguments and forwarding
        /// order; only the app-service method and the element type differ.
        /// </summary>
        public Task<IEnumerable<TicketMedioItemRelatorioDto>> ObterDadosTicketMedioPorTipoMovimentacaoItens(string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao, DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia, bool naoMostrarMovimentacaoItemFinanceiro, string numeroFabricacao = null)
        {
            return Task.Factory.StartNew(() =>
                _movimentacaoRelatorioAppService.ObterDadosTicketMedioPorTipoMovimentacaoItens(pessoaReferencia, situacaoMovimentacao, origemPesquisaMovimentacao, dataInicial, dataFinal, _usuarioIdentity, consolidado, vendedorReferencia, codigoTipoFiltro, naturezaOperacao, mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, tipoSegmentacaoReferencia, naoMostrarMovimentacaoItemFinanceiro, numeroFabricacao));
        }
    }
}
