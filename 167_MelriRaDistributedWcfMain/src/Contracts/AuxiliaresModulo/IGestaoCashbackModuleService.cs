/*
 * Declares the WCF contract, marked with ProtectedAttribute, for cashback. It has two task-based
 * searches for credit and debit items over a date range, both returning
 * ItemCreditoDebitoCashbackDto, and a transfer that takes a TransferenciaCashbackDto.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IGestaoCashbackModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemCreditoDebitoCashbackDto>> PesquisarCreditosCashbackPorPeriodo(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemCreditoDebitoCashbackDto>> PesquisarDebitosCashbackPorPeriodo(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Synchronous and void but still request-reply, so the caller blocks until the transfer
        /// returns or faults with ApplicationServiceError.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto);
    }
}
