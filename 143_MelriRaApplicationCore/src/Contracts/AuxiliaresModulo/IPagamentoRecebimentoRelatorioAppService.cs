/*
 * Declares the contract for payment and receipt report queries. Most methods take a date range, an
 * IUsuarioIdentity and a consolidado flag, and most return sequences of
 * PagamentoRecebimentoSituacaoRelatorioDto. The first eight return IEnumerable directly, while the
 * last four return Tasks that callers must await. Filters such as tipoFiltroData and situacao
 * arrive as CodigoDescricaoDto values rather than enums.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IPagamentoRecebimentoRelatorioAppService
    {
        /// <summary>
        /// The especie integer is a filter that only the two open-item queries take; the settled
        /// queries have no such parameter.
        /// </summary>
        IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDePagamentosEmAberto(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado,
         int especie);
        IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDePagamentosQuitados(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado);
        IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDePagamentosPorPessoaESituacao(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, string planoContaReferencia,
            string centroCustoReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string tipoSegmentacaoReferencia);
        /// <summary>
        /// Unlike the payment counterpart, this takes a string named
        /// contaReferenciaIUsuarioIdentity just before usuarioIdentity, so positional callers must
        /// supply it between the date range and the identity.
        /// </summary>
        IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDeRecebimentosEmAberto(DateTime dataInicial, DateTime dataFinal, string contaReferenciaIUsuarioIdentity, IUsuarioIdentity usuarioIdentity, bool consolidado,
        int especie);

        /// <summary>
        /// Adds a contaReferencia parameter after consolidado that the settled-payment query does
        /// not have.
        /// </summary>
        IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDeRecebimentosQuitados(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado,
          string contaReferencia);
        /// <summary>
        /// Mirrors ObterListaDePagamentosPorPessoaESituacao but inserts contaReferencia between
        /// consolidado and tipoSegmentacaoReferencia, so a positional call cannot be copied between
        /// the two unchanged.
        /// </summary>
        IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDeRecebimentosPorPessoaESituacao(string pessoaReferencia, DateTime dataInicial,
            DateTime dataFinal, string planoContaReferencia, string centroCustoReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao,
            IUsuarioIdentity usuarioIdentity, bool consolidado, string contaReferencia, string tipoSegmentacaoReferencia);

        /// <summary>
        /// Both competence-date queries take only the date range, with no user identity,
        /// consolidation flag or account.
        /// </summary>
        IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDeRecebimentosQuitadosPorDataCompetencia(DateTime dataInicial, DateTime dataFinal);

        IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDePagamentosQuitadosPorDataCompetencia(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Returns PagamentoRecebimentoRelatorioDto rather than the situation DTO used by the other
        /// queries, and must be awaited.
        /// </summary>
        Task<IEnumerable<PagamentoRecebimentoRelatorioDto>> ObterListaPagamentos(DateTime dataInicial, DateTime dataFinal,
         CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string contaReferencia);

        Task<IEnumerable<PagamentoRecebimentoRelatorioDto>> ObterListaRecebimentos(DateTime dataInicial,
              DateTime dataFinal, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string contaReferencia);

        /// <summary>
        /// tipoFiltroOperacao is a second CodigoDescricaoDto filter alongside tipoFiltroData; there
        /// is no situacao parameter here.
        /// </summary>
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosCartao(DateTime dataInicial,
              DateTime dataFinal, string pessoaReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto tipoFiltroOperacao, IUsuarioIdentity usuarioIdentity,
              bool consolidado);

        /// <summary>
        /// Scoped by an idEmpresa string instead of an IUsuarioIdentity and consolidado flag,
        /// unlike the other Task-returning queries.
        /// </summary>
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterRelatorioRecebimentosPorVendedor(string vendedorReferencia, DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, string contaReferencia, string idEmpresa);
    }
}
