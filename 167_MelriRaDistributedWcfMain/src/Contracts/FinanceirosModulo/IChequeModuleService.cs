/*
 * Declares the WCF service contract for cheques, built on ICrudService and
 * IReferenciaAtualizarService. Four actions, CompensarCheque, DesativarCheque, DevolverCheque and
 * RepassarCheque, each take an AcaoChequeDto and synchronously return the resulting ChequeDto.
 * Three task-based queries list received cheques, issued cheques or a summary over a date range,
 * each switched by a consolidado flag.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IChequeModuleService : ICrudService<ChequeDto>, IReferenciaAtualizarService<ChequeDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ChequeDto CompensarCheque(AcaoChequeDto acaoChequeDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ChequeDto DesativarCheque(AcaoChequeDto acaoChequeDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ChequeDto DevolverCheque(AcaoChequeDto acaoChequeDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ChequeDto RepassarCheque(AcaoChequeDto acaoChequeDto);

        /// <summary>
        /// The signature matches ObterChequesEmitidos except for the extra pessoaReferencia.
        /// situacaoCheque and tipoFiltroData travel as CodigoDescricaoDto pairs rather than enums,
        /// so the codes they accept are fixed by the implementation, not by this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ChequeDto>> ObterChequesRecebidos(string pessoaReferencia, CodigoDescricaoDto situacaoCheque, CodigoDescricaoDto tipoFiltroData, DateTime dataInicial, DateTime dataFinal, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ChequeDto>> ObterChequesEmitidos(CodigoDescricaoDto situacaoCheque, CodigoDescricaoDto tipoFiltroData, DateTime dataInicial, DateTime dataFinal, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ChequeDto>> ObterResumoCheques(DateTime dataInicial, DateTime dataFinal, bool consolidado);
    }
}
