/*
 * Declares the WCF service contract for account movements, on top of the add, update and
 * reference-update operations. It adds the argument-free, task-based ObterDto, saldo queries per
 * account or consolidated over a date range, and bulk saving of extrato movements. It also offers
 * lookup by document, account, value and date, and attachment lookups. EstornarLancamento,
 * Conciliar and Desconciliar are synchronous actions on a single id.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IMovimentoContaModuleService : IAdicionar<MovimentoContaDto>, IAtualizar<MovimentoContaDto>, IReferenciaAtualizarService<MovimentoContaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentoContaDto> ObterDto();

        /// <summary>
        /// ObterSaldo and ObterSaldoConsolidado share one signature and return
        /// ContaMovimentacaoDto. That type is written fully qualified because the Contas namespace
        /// is not imported in this file.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<Application.Main.Dto.Financeiros.Contas.ContaMovimentacaoDto>> ObterSaldo(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<Application.Main.Dto.Financeiros.Contas.ContaMovimentacaoDto>> ObterSaldoConsolidado(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentoContaDto>> SalvarMovimentosContaExtrato(IEnumerable<MovimentoContaDto> movimentosConta);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentoContaDto> ObterPorDocumentoContaReferenciaData(string documento, string contaReferencia, decimal valor, DateTime data);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void EstornarLancamento(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoMovimentoContaDto>> ObterImagens(string movimentoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoMovimentoContaDto>> ObterArquivos(string movimentoReferencia);

        /// <summary>
        /// The null default for observacao helps only callers compiled against this interface. WCF
        /// does not carry parameter defaults in the message or its metadata, so other clients send
        /// the value explicitly. Desconciliar has the same shape.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void Conciliar(string id, string observacao = null);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void Desconciliar(string id, string observacao = null);
    }
}
