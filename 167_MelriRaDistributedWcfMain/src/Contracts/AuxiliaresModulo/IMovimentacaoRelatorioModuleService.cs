/*
 * Declares a WCF service contract of twenty-six query operations, each declaring
 * ApplicationServiceError as its typed fault. Every operation except ObterResumoPorMovimentacao
 * takes a dataInicial and dataFinal pair, and every one except ObterResumoPisCofinsDiario returns
 * a Task. Several operations form families that repeat one parameter list with a single change,
 * noted at each member. Null defaults on optional parameters apply only to C# code compiled
 * against this interface.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Produtos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IMovimentacaoRelatorioModuleService
    {
        /// <summary>
        /// Fourteen parameters, the last two defaulting to null; WCF service metadata does not
        /// carry default values, so proxies generated from it see these as ordinary strings that
        /// the caller supplies or leaves null.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoRelatorioBaseDto>> ObterMovimentacoesPorTipoMovimentacao(string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao,
            DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia, bool naoMostrarMovimentacaoItemFinanceiro, string numeroFabricacao = null, string informacaoPesquisaCampoPersonalizado = null);

        /// <summary>
        /// Keeps consolidado, codigoTipoFiltro, naturezaOperacao and both bool switches of
        /// ObterMovimentacoesPorTipoMovimentacao, adds uf, drops its reference strings,
        /// situacaoMovimentacao and origemPesquisaMovimentacao, and has no optional parameters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoRelatorioBaseDto>> ObterMovimentacoesPorTipoMovimentacaoComDadosDifal(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto uf, bool consolidado,
            int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, bool naoMostrarMovimentacaoItemFinanceiro);

        /// <summary>
        /// Returns the same ResumoPisCofinsDto type as ObterResumoPisCofinsDiario and repeats its
        /// six parameters in order, adding origemMovimentacao at the end.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoPisCofinsDto> ObterItensMovimentadosPorTipoMovimento(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, int cstPisCofins, int naturezaOperacao, int origemMovimentacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TotalizacaoPorNcmDto>> ObterTotalizacaoPorNcm(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData);

        /// <summary>
        /// codigoSituacao is a plain int here, whereas situacaoMovimentacao in
        /// ObterMovimentacoesPorTipoMovimentacao is a CodigoDescricaoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RankingMovimentacaoPorProdutoDto>> ObterRankingMovimentacoesPorProdutos(TipoMovimentacao tipoMovimentacao, DateTime dataInicial, DateTime dataFinal, int codigoSituacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TotalizacaoPorEcfDto>> ObterTotalizacaoPorEcf(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// codigoTipoFiltro comes before the date pair, as in ObterRelacaoNotasEntrada, while most
        /// operations place their filter int after the dates.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelacaoDeNotasFiscaisDto>> ObterRelacaoDeNotasFiscais(int codigoTipoFiltro, DateTime dataInicial, DateTime dataFinal, TipoMovimentacao tipoMovimentacao);

        /// <summary>
        /// Callers compiled against this interface may pass only the two dates, leaving
        /// numeroFabricacao null.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ApuracaoSintegraDto>> ObterApuracoesSintegra(DateTime dataInicial, DateTime dataFinal, string numeroFabricacao = null);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelacaoNotaEntradaDto>> ObterRelacaoNotasEntrada(int codigoTipoFiltro, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ApuracaoIcmsDto> ObterApuracoesIcms(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ApuracaoSistematicaAtacadistaDto>> ObterApuracoesSistematicaAtacadista(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Returns the same single ApuracaoIcmsDto as ObterApuracoesIcms, differing only by
        /// operacaoFiscalReferencia after the date pair.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ApuracaoIcmsDto> ObterApuracoesIcmsPorMovimentacao(DateTime dataInicial, DateTime dataFinal, string operacaoFiscalReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ApuracaoPisCofinsDto> ObterApuracoesPisCofins(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// origem here is a CodigoDescricaoDto, while ObterTotalizacaoCfop takes a bool saida at
        /// the front instead; this one returns a single ResumoDiarioPorCfopDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoDiarioPorCfopDto> ObterTotalizacaoCfopPorDia(CodigoDescricaoDto origem, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CartaCorrecaoDto>> ObterCartasCorrecao(DateTime dataInicial, DateTime dataFinal, int situacao);

        /// <summary>
        /// The only operation here that returns its result directly instead of a Task, so the
        /// service handles it synchronously, though a client proxy can still wrap it in an async
        /// method. Its parameters match the first six of ObterItensMovimentadosPorTipoMovimento.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ResumoPisCofinsDto ObterResumoPisCofinsDiario(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, int cstPisCofins, int naturezaOperacao);

        /// <summary>
        /// operacaoFiscalReferencia and consolidado follow the filter int, and the result is a list
        /// of ItemResumoPorCfopDto rather than one summary object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemResumoPorCfopDto>> ObterTotalizacaoCfop(bool saida, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoSemXmlDto>> NotasFiscaisConsumidorEletronicaSemXml(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemRelatorioApuracaoPisCofinsBaseDto>> ObterItensApuracaoPisCofins(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, string tributacaoFederalReferencia);

        /// <summary>
        /// Same six parameters, in the same order, as ObterItensApuracaoPisCofins; only the element
        /// type of the returned list differs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemRelatorioApuracaoPisCofinsBaseDetalhadoDto>> ObterItensApuracaoPisCofinsDetalhado(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, string tributacaoFederalReferencia);

        /// <summary>
        /// The only operation here without a date range: it selects by one movimentacaoReferencia
        /// string, and the contract accepts any int for tipoPrecoCusto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoRelatorioBaseDto> ObterResumoPorMovimentacao(string movimentacaoReferencia, int tipoPrecoCusto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<DadosRelatorioTotalMovimentadoPorCfopDto> ObterDadosRelatorioTotalMovimentadoPorCfop(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacao, CodigoDescricaoDto origem);

        /// <summary>
        /// Eleven parameters; the estoque and financeiro conditions are two separate bool flags
        /// here, where ObterMovimentacoesPorTipoMovimentacao joins them in one.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItensMovimentadosPorOrigemDto>> ObterItensMovimentadosPorOrigem(bool consolidado, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacao, CodigoDescricaoDto origem, CodigoDescricaoDto tributacao, int naturezaOperacao, int precoCusto, bool mostrarSomenteComOperacaoQueGerouEstoque, bool mostrarSomenteComOperacaoQueGerouFinanceiro, string produtoServicoReferencia);

        /// <summary>
        /// Shares the first seven parameters and the result type of
        /// ObterItensMovimentadosPorOrigem, replacing precoCusto, both mostrarSomente flags and
        /// produtoServicoReferencia with a departamento string; its Dto-suffixed parameter names
        /// are the element names its messages use.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItensMovimentadosPorOrigemDto>> ObterItensMovimentadosPorDepartamento(bool consolidado, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacaoDto, CodigoDescricaoDto origemDto, CodigoDescricaoDto tributacaoDto, int naturezaOperacao, string departamento);

        /// <summary>
        /// Matches the first thirteen parameters of ObterMovimentacoesPorTipoMovimentacao, in order
        /// and with the same null default for numeroFabricacao, but has no
        /// informacaoPesquisaCampoPersonalizado; only the result type differs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TicketMedioRelatorioDto>> ObterDadosTicketMedioPorTipoMovimentacao(string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao,
            DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia, bool naoMostrarMovimentacaoItemFinanceiro, string numeroFabricacao = null);

        /// <summary>
        /// Same parameter list as ObterDadosTicketMedioPorTipoMovimentacao, returning
        /// TicketMedioItemRelatorioDto elements instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TicketMedioItemRelatorioDto>> ObterDadosTicketMedioPorTipoMovimentacaoItens(string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao, CodigoDescricaoDto origemPesquisaMovimentacao,
            DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia, int codigoTipoFiltro, int naturezaOperacao, bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia, bool naoMostrarMovimentacaoItemFinanceiro, string numeroFabricacao = null);
    }
}
