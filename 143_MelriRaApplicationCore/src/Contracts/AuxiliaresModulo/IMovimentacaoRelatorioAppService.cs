/*
 * Declares a larger report-query contract in which nearly every member filters by a
 * dataInicial/dataFinal range and receives an IUsuarioIdentity. The exceptions are
 * ObterResumoPorMovimentacao, which takes one movimentacaoReferencia and a tipoPrecoCusto code,
 * and ObterDadosRelatorioTotalMovimentadoPorCfop, which takes an idEmpresa string. Five members
 * return Task and must be awaited; the rest return results synchronously. Several members form
 * families whose parameter lists differ by one filter or only by return type. No state or call
 * order is declared.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// When a call goes through this interface, optional-parameter defaults come from these
    /// declarations, whatever an implementation declares. Changing a default here therefore changes
    /// every interface-typed call that omits it.
    /// </summary>
    public interface IMovimentacaoRelatorioAppService
    {
        #region MovimentacaoPorPessoa

        /// <summary>
        /// Takes thirteen required parameters plus two optional ones, numeroFabricacao and
        /// informacaoPesquisaCampoPersonalizado, both defaulting to null. Several strings and ints
        /// share types, so named arguments stop swapped values that would still compile.
        /// </summary>
        IEnumerable<MovimentacaoRelatorioBaseDto> ObterMovimentacoesPorTipoMovimentacao(
          string pessoaReferencia,
          CodigoDescricaoDto situacaoMovimentacao,
          CodigoDescricaoDto origemPesquisaMovimentacao,
          DateTime dataInicial,
          DateTime dataFinal,
          IUsuarioIdentity usuarioIdentity,
          bool consolidado,
          string vendedorReferencia,
          int codigoTipoFiltro,
          int naturezaOperacao,
          bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro,
          string tipoSegmentacaoReferencia,
          bool naoMostrarMovimentacaoItemFinanceiro,
          string numeroFabricacao = null,
          string informacaoPesquisaCampoPersonalizado = null);

        #endregion

        #region MovimentacaoPorPessoaComDadosDifal

        /// <summary>
        /// A narrower variant of ObterMovimentacoesPorTipoMovimentacao with the same element type.
        /// Dates come first, a CodigoDescricaoDto uf is added, and the person, situation, origin,
        /// seller and segmentation filters are absent.
        /// </summary>
        IEnumerable<MovimentacaoRelatorioBaseDto> ObterMovimentacoesPorTipoMovimentacaoComDadosDifal(
          DateTime dataInicial,
          DateTime dataFinal, 
          CodigoDescricaoDto uf,
          IUsuarioIdentity usuarioIdentity,
          bool consolidado,
          int codigoTipoFiltro,
          int naturezaOperacao,
          bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro,
          bool naoMostrarMovimentacaoItemFinanceiro);

        #endregion

        #region ResumoPorPisCofins

        /// <summary>
        /// Returns a single ResumoPisCofinsDto. cstPisCofins, naturezaOperacao and
        /// origemMovimentacao are plain ints, so any value compiles.
        /// </summary>
        ResumoPisCofinsDto ObterItensMovimentadosPorTipoMovimento(
            CodigoDescricaoDto tipoMovimento, 
            DateTime dataInicial,
            DateTime dataFinal,
            int codigoTipoFiltroData,
            int cstPisCofins,
            int naturezaOperacao,
            int origemMovimentacao,
            IUsuarioIdentity usuarioIdentity);

        #endregion

        #region TotalizacaoPorNcm

        /// <summary>
        /// tipoMovimento is a CodigoDescricaoDto here, whereas the ranking and
        /// ObterRelacaoDeNotasFiscais members take the TipoMovimentacao enum.
        /// </summary>
        IEnumerable<TotalizacaoPorNcmDto> ObterTotalizacaoPorNcm(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region RankingMovimentacaoPorProduto

        IEnumerable<RankingMovimentacaoPorProdutoDto> ObterRankingMovimentacoesPorProdutos(TipoMovimentacao tipoMovimentacao, DateTime dataInicial, DateTime dataFinal, int codigoSituacao,  IUsuarioIdentity usuarioIdentity);

        #endregion

        #region TotalizacaoPorEcf

        IEnumerable<TotalizacaoPorEcfDto> ObterTotalizacaoPorEcf(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ResumoPorNota

        IEnumerable<RelacaoDeNotasFiscaisDto> ObterRelacaoDeNotasFiscais(int codigoTipoFiltro, DateTime dataInicial, DateTime dataFinal, TipoMovimentacao tipoMovimentacao, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ApuracaoSintegra

        /// <summary>
        /// numeroFabricacao is optional and defaults to null, so calls that omit it still compile.
        /// </summary>
        IEnumerable<ApuracaoSintegraDto> ObterApuracoesSintegra(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, string numeroFabricacao = null);

        #endregion

        #region RelacaoDeNotasEntrada

        IEnumerable<RelacaoNotaEntradaDto> ObterRelacaoNotasEntrada(int codigoTipoFiltro, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ApuracaoIcmsPorMovimentacao

        /// <summary>
        /// Shares the ApuracaoIcmsDto result with ObterApuracoesIcms and adds an
        /// operacaoFiscalReferencia filter.
        /// </summary>
        ApuracaoIcmsDto ObterApuracoesIcmsPorMovimentacao(DateTime dataInicial, DateTime dataFinal, string operacaoFiscalReferencia, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ApuracaoSistematicaAtacadista

        IEnumerable<ApuracaoSistematicaAtacadistaDto> ObterApuracoesSistematicaAtacadista(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region Icms

        ApuracaoIcmsDto ObterApuracoesIcms(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region PisCofins
        
        ApuracaoPisCofinsDto ObterApuracoesPisCofins(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region TotalizacaoDeCfop

        /// <summary>
        /// Asynchronous; origem is a CodigoDescricaoDto here, while ObterTotalizacaoCfop takes a
        /// bool saida instead.
        /// </summary>
        Task<ResumoDiarioPorCfopDto> ObterTotalizacaoCfopPorDia(CodigoDescricaoDto origem, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region CartaCorrecao

        /// <summary>
        /// situacao is a raw int rather than a CodigoDescricaoDto. The Task must be awaited before
        /// the sequence can be enumerated.
        /// </summary>
        Task<IEnumerable<CartaCorrecaoDto>> ObterCartasCorrecao(DateTime dataInicial, DateTime dataFinal, int situacao, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ResumoPisCofinsDiario

        /// <summary>
        /// Same parameters as ObterItensMovimentadosPorTipoMovimento minus origemMovimentacao, with
        /// the same ResumoPisCofinsDto result.
        /// </summary>
        ResumoPisCofinsDto ObterResumoPisCofinsDiario(
            CodigoDescricaoDto tipoMovimento,
            DateTime dataInicial,
            DateTime dataFinal,
            int codigoTipoFiltroData,
            int cstPisCofins,
            int naturezaOperacao,
            IUsuarioIdentity usuarioIdentity);

        #endregion

        #region **** TotalizacaoCfop **** 

        Task<IEnumerable<ItemResumoPorCfopDto>> ObterTotalizacaoCfop(bool saida, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region Notas fiscais sem XML
        
        Task<IEnumerable<MovimentacaoSemXmlDto>> DocumentosFiscaisEletronicosSemXml(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ItensApuracaoPisCofins

        /// <summary>
        /// Takes a parameter list identical to ObterItensApuracaoPisCofinsDetalhado; only the
        /// element type differs.
        /// </summary>
        IEnumerable<ItemRelatorioApuracaoPisCofinsBaseDto> ObterItensApuracaoPisCofins(
            CodigoDescricaoDto tipoMovimento,
            DateTime dataInicial,
            DateTime dataFinal,
            int codigoTipoFiltroData,
            string operacaoFiscalReferencia,
            string tributacaoFederalReferencia,
            IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ItensApuracaoPisCofinsDetalhado

        IEnumerable<ItemRelatorioApuracaoPisCofinsBaseDetalhadoDto> ObterItensApuracaoPisCofinsDetalhado(
            CodigoDescricaoDto tipoMovimento,
            DateTime dataInicial,
            DateTime dataFinal,
            int codigoTipoFiltroData,
            string operacaoFiscalReferencia,
            string tributacaoFederalReferencia,
            IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ResumoPorMovimentacao
        
        /// <summary>
        /// The only member with neither a date range nor an IUsuarioIdentity. It returns one
        /// MovimentacaoRelatorioBaseDto, the element type of the
        /// ObterMovimentacoesPorTipoMovimentacao sequences.
        /// </summary>
        MovimentacaoRelatorioBaseDto ObterResumoPorMovimentacao(string movimentacaoReferencia, int tipoPrecoCusto);

        #endregion

        #region TotalMovimentadoPorCfop

        /// <summary>
        /// Asynchronous and scoped by idEmpresa instead of an IUsuarioIdentity, with no consolidado
        /// flag.
        /// </summary>
        Task<DadosRelatorioTotalMovimentadoPorCfopDto> ObterDadosRelatorioTotalMovimentadoPorCfop(
            DateTime dataInicial,
            DateTime dataFinal,
            CodigoDescricaoDto situacao,
            CodigoDescricaoDto origem,
            string idEmpresa);

        #endregion

        #region ItensMovimentadosPorOrigem

        /// <summary>
        /// consolidado comes first here. mostrarSomenteComOperacaoQueGerouEstoque and
        /// mostrarSomenteComOperacaoQueGerouFinanceiro are separate flags, while
        /// ObterMovimentacoesPorTipoMovimentacao has one combined flag.
        /// </summary>
        IEnumerable<ItensMovimentadosPorOrigemDto> ObterItensMovimentadosPorOrigem(
            bool consolidado,
            DateTime dataInicial,
            DateTime dataFinal,
            CodigoDescricaoDto situacaoDto,
            CodigoDescricaoDto origemDto,
            CodigoDescricaoDto tributacaoDto,
            int naturezaOperacao,
            int precoCusto,
            bool mostrarSomenteComOperacaoQueGerouEstoque,
            bool mostrarSomenteComOperacaoQueGerouFinanceiro,
            string produtoServicoReferencia,
            IUsuarioIdentity usuarioIdentity);

        #endregion

        #region ItensMovimentadosPorDepartamento

        /// <summary>
        /// Returns the same ItensMovimentadosPorOrigemDto type as ObterItensMovimentadosPorOrigem.
        /// It replaces precoCusto, both flags and produtoServicoReferencia with a departamento
        /// string.
        /// </summary>
        IEnumerable<ItensMovimentadosPorOrigemDto> ObterItensMovimentadosPorDepartamento(
           bool consolidado,
           DateTime dataInicial,
           DateTime dataFinal,
           CodigoDescricaoDto situacaoDto,
           CodigoDescricaoDto origemDto,
           CodigoDescricaoDto tributacaoDto,
           int naturezaOperacao,
           string departamento,
           IUsuarioIdentity usuarioIdentity);

        #endregion

        #region TicketMedio

        /// <summary>
        /// Repeats the first fourteen parameters of ObterMovimentacoesPorTipoMovimentacao in the
        /// same order and lacks only informacaoPesquisaCampoPersonalizado.
        /// </summary>
        IEnumerable<TicketMedioRelatorioDto> ObterDadosTicketMedioPorTipoMovimentacao(
            string pessoaReferencia,
            CodigoDescricaoDto situacaoMovimentacao,
            CodigoDescricaoDto origemPesquisaMovimentacao,
            DateTime dataInicial,
            DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity,
            bool consolidado,
            string vendedorReferencia,
            int codigoTipoFiltro,
            int naturezaOperacao,
            bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro,
            string tipoSegmentacaoReferencia,
            bool naoMostrarMovimentacaoItemFinanceiro,
            string numeroFabricacao = null);
        #endregion

        #region TicketMedioPorItem

        /// <summary>
        /// Takes the same parameter list as ObterDadosTicketMedioPorTipoMovimentacao but returns
        /// TicketMedioItemRelatorioDto elements instead of TicketMedioRelatorioDto.
        /// </summary>
        IEnumerable<TicketMedioItemRelatorioDto> ObterDadosTicketMedioPorTipoMovimentacaoItens(
            string pessoaReferencia,
            CodigoDescricaoDto situacaoMovimentacao,
            CodigoDescricaoDto origemPesquisaMovimentacao,
            DateTime dataInicial,
            DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity,
            bool consolidado,
            string vendedorReferencia,
            int codigoTipoFiltro,
            int naturezaOperacao,
            bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro,
            string tipoSegmentacaoReferencia,
            bool naoMostrarMovimentacaoItemFinanceiro,
            string numeroFabricacao = null);
        #endregion
    }
}
