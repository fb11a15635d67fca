/*
 * Declares the service contract for payment and receipt reports. Most operations come in pairs,
 * one for payments and one for receipts, and several receipt versions add a contaReferencia
 * account filter that the payment version lacks. Filter selectors such as the date-filter type and
 * status travel as CodigoDescricaoDto objects, while a consolidado flag appears in most calls.
 * Every operation is asynchronous and declares ApplicationServiceError as its fault detail.
 */
#region Usings

using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

#endregion Usings

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// WCF builds message and element names from method and parameter names, so renaming any of
    /// them breaks clients generated from the published metadata.
    /// </summary>
    [ServiceContract]
    [ProtectedAttribute]
    public interface IPagamentoRecebimentoRelatorioModuleService
    {
        /// <summary>
        /// especie is a plain int here rather than a CodigoDescricaoDto, and the settled-payments
        /// counterpart takes no especie at all.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDePagamentosEmAberto(DateTime dataInicial, DateTime dataFinal,bool consolidado, int especie);

        /// <summary>
        /// Unlike ObterListaDeRecebimentosQuitados there is no account filter, and consolidado is
        /// the last parameter.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDePagamentosQuitados(DateTime dataInicial, DateTime dataFinal, bool consolidado);

        /// <summary>
        /// The receipt version inserts contaReferencia between consolidado and
        /// tipoSegmentacaoReferencia, so these nine parameters do not line up with its ten when
        /// switching between the two calls.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDePagamentosPorPessoaESituacao(string pessoaReferencia,
                                                                                                DateTime dataInicial,
                                                                                                DateTime dataFinal,
                                                                                                string planoContaReferencia,
                                                                                                string centroCustoReferencia,
                                                                                                CodigoDescricaoDto tipoFiltroData,
                                                                                                CodigoDescricaoDto situacao,
                                                                                                bool consolidado,
                                                                                                string tipoSegmentacaoReferencia);

        /// <summary>
        /// contaReferencia sits before consolidado here but after it in
        /// ObterListaDeRecebimentosQuitados; check positions when moving code from one call to the
        /// other.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosEmAberto(DateTime dataInicial, DateTime dataFinal,string contaReferencia, bool consolidado, int especie);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosQuitados(DateTime dataInicial, DateTime dataFinal, bool consolidado, string contaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosPorPessoaESituacao(string pessoaReferencia,
                                                                                                DateTime dataInicial,
                                                                                                DateTime dataFinal,
                                                                                                string planoContaReferencia,
                                                                                                string centroCustoReferencia,
                                                                                                CodigoDescricaoDto tipoFiltroData,
                                                                                                CodigoDescricaoDto situacao,
                                                                                                bool consolidado,
                                                                                                string contaReferencia,
                                                                                                string tipoSegmentacaoReferencia);

        /// <summary>
        /// This and the payment counterpart take only a date range, with no consolidado, account or
        /// filter-type options.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosQuitadosPorDataCompetencia(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDePagamentosQuitadosPorDataCompetencia(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Returns PagamentoRecebimentoRelatorioDto, not the situation DTO used by the other
        /// operations, so callers of this pair need a different row type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoRelatorioDto>> ObterListaPagamentos(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, bool consolidado, string contaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoRelatorioDto>> ObterListaRecebimentos(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, bool consolidado, string contaReferencia);

        /// <summary>
        /// Receipts only: filtered by a person reference and two CodigoDescricaoDto selectors, one
        /// for the date type and one for the operation type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosCartao(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto tipoFiltroOperacao, bool consolidado);

        /// <summary>
        /// Filters receipts by a seller reference and, unlike most calls here, has no consolidado
        /// flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterRelatorioRecebimentosPorVendedor(string vendedorReferencia, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, string contaReferencia);
    }
}
