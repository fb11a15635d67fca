/*
 * Declares a WCF contract for reporting by CFOP: items moved and totals per CFOP over a date
 * range, plus the list of fiscal operation records. All three operations are Task-based and return
 * sequences that are enumerated when the reply is serialized.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface ICfopRelatorioModuleService
    {
        /// <summary>
        /// Besides the date range, this takes a consolidado flag and an operation reference string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoPorCfopDto>> ObterItensMovimentadosPorCfop(DateTime dataInicial, DateTime dataFinal, bool consolidado, string operacaoFiscalReferencia);

        /// <summary>
        /// Unlike the items query, the movement type here is passed as a CodigoDescricaoDto rather
        /// than a reference string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TotalizacaoPorCfopDto>> ObterTotalizacaoPorCfop(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<OperacaoFiscalDto>> ObterListaCadastroCfop();
    }
}
