/*
 * Declares a synchronous report-query contract in which every member takes a dataInicial/dataFinal
 * range and returns DTOs. Most members return IEnumerable sequences, while
 * FornecedorProdutosComercializadosDto and DocumentosAuxiliaresPorPeriodoDto come back as single
 * objects. All members except ObterEntradasSubstituicaoTributariaPorProduto also take an
 * IUsuarioIdentity. No shared state or call order is declared, so each member stands alone.
 * Filters arrive as reference strings, CodigoDescricaoDto values, the TipoProdutoServico enum or
 * plain int codes.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IMovimentacaoEntradaRelatorioAppService
    {
        #region ManifestacaoDestinatario
        
        IEnumerable<ManifestacaoDestinatarioDto> ObterManifestacoesDestinatario(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        
        #endregion

        #region MovimentacaoCtrc
        
        /// <summary>
        /// pessoaReferencia comes before the date range here, unlike ObterItensComprados, so
        /// positional callers must follow each member's own order.
        /// </summary>
        IEnumerable<MovimentacaoCtrcDto> ObterMovimentacoesCtrc(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        
        #endregion

        #region Entrada

        IEnumerable<MovimentacaoPorPessoaDto> ComprasPorFornecedor(DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltro, bool consolidado, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region Itens comprados

        /// <summary>
        /// Same-typed filters sit close together, such as pessoaReferencia and
        /// produtoServicoReferencia, or codigoTipoItem and codigoTipoFiltroData. Swapped arguments
        /// still compile, and named arguments guard against that.
        /// </summary>
        IEnumerable<ItemMovimentadoDto> ObterItensComprados(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int codigoTipoItem, bool consolidado, int codigoTipoFiltroData, string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Same shape as ObterItensComprados, except codigoTipoItem and produtoServicoReferencia
        /// are replaced by a marcaReferencia filter.
        /// </summary>
        IEnumerable<ItemMovimentadoDto> ObterItensCompradosPorMarca(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, bool consolidado, int codigoTipoFiltroData, string marcaReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Mirrors ObterItensCompradosPorMarca with linhaReferencia in place of marcaReferencia.
        /// </summary>
        IEnumerable<ItemMovimentadoDto> ObterItensCompradosPorLinha(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, bool consolidado, int codigoTipoFiltroData, string linhaReferencia, IUsuarioIdentity usuarioIdentity);
        
        #endregion

        #region Medicamentos controlado comprados

        IEnumerable<MedicamentoControladoMovimentadoDto> MedicamentosControladosComprados(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto classeTerapeuticaDto, bool consolidado, int codigoFiltroData, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region Produtos comercializados por fornecedor

        FornecedorProdutosComercializadosDto ProdutosComercializadosPorFornecedor(DateTime dataInicial, DateTime dataFinal, string forncedorReferencia, CodigoDescricaoDto ordenacao, bool consolidado, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region Entradas com substituição tributária por produto

        /// <summary>
        /// Scoped by an explicit idEmpresa string rather than an IUsuarioIdentity, and
        /// mostrarDetalhes is its only other filter.
        /// </summary>
        IEnumerable<EntradaSubstituicaoTributariaPorProdutoDto> ObterEntradasSubstituicaoTributariaPorProduto(string idEmpresa, DateTime dataInicial, DateTime dataFinal, bool mostrarDetalhes);

        #endregion

        #region Pedidos de compra pendente por vencimento

        DocumentosAuxiliaresPorPeriodoDto PedidosCompraPendentePorVencimento(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region Produtos comprados por ncm

        /// <summary>
        /// ncms is a sequence of codes. The element type returned is
        /// DevolucaoIcmsStSimplesNacionalItemDto, not ItemMovimentadoDto.
        /// </summary>
        IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto> ProdutosCompradosPorNcms(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> ncms, IUsuarioIdentity usuarioIdentity);

        #endregion

        #region Itens comprados com dados do fornecedor

        /// <summary>
        /// Takes the TipoProdutoServico enum where ObterItensComprados takes an int codigoTipoItem,
        /// so invalid item kinds are harder to pass here.
        /// </summary>
        IEnumerable<ItemMovimentadoDto> ObterItensCompradosComDadosPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, int naturezaOperacao, string pessoaReferencia, string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity);
        
        #endregion

        #region Itens comprados por pessoa

        /// <summary>
        /// Adds origemMovimentacao and a CodigoDescricaoDto situacaoMovimentacao to the filters of
        /// ObterItensCompradosComDadosPessoa, and moves naturezaOperacao to just before
        /// usuarioIdentity.
        /// </summary>
        IEnumerable<ItemMovimentadoDto> ObterItensCompradosPorPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, string pessoaReferencia, int origemMovimentacao, string produtoServicoReferencia, CodigoDescricaoDto situacaoMovimentacao, int naturezaOperacao, IUsuarioIdentity usuarioIdentity);

        #endregion
    }
}
