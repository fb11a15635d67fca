/*
 * Declares the WCF contract, marked with ProtectedAttribute, for account movement reports: cash
 * flow, cash book (detailed, monthly summary and with payment-type data), account movement, a
 * single-day summary and a financial summary. ResumoDiario takes a single date, and every other
 * operation takes its period as a pair of DateTime values. Each declares ApplicationServiceError,
 * which a client catches as FaultException<ApplicationServiceError>.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IContaMovimentacaoRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<FluxoContaDto> ObterFluxoConta(DateTime dataInicial, DateTime dataFinal, bool consolidado, string contaReferencia);

        /// <summary>
        /// Takes a collection of account references, while ObterResumoMensalLivroCaixa and
        /// ObterFluxoConta take a single one; over WCF the collection is serialized as an array of
        /// strings.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LivroCaixaDto>> ObterLivroCaixa(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> contasReferencia, string planoContaReferencia, string centroCustoReferencia, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LivroCaixaResumoMensalDto>> ObterResumoMensalLivroCaixa(DateTime dataInicial, DateTime dataFinal, string contaReferencia, string planoContaReferencia, string centroCustoReferencia, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ContaMovimentacaoDto> ObterContaMovimentacao(DateTime dataInicial, DateTime dataFinal, string contaReferencia, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoDiarioDto> ResumoDiario(DateTime data);

        /// <summary>
        /// quarentaColunas is a plain flag handed to the implementation; the contract gives it no
        /// meaning of its own.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ResumoFinanceiroDto>> ObterResumoFinanceiro(DateTime dataInicial, DateTime dataFinal, bool quarentaColunas);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LivroCaixaDto>> ObterLivroCaixaComDadosEspeciePagamento(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> contasReferencia, bool consolidado);
    }
}
