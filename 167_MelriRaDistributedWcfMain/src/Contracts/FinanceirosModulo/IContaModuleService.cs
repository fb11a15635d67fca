/*
 * Declares the WCF service contract for ContaDto, adding four account queries to the CRUD and
 * reference operations: the task-based ObterContasBoleto, plain ObterContas, ObterContasComSaldo
 * switched by consolidado, and ObterContadorAtualNossoNumero for a single account.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IContaModuleService : ICrudService<ContaDto>, IReferenciaAtualizarService<ContaDto>, IReferenciaAdicionarService<ContaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ContaDto>> ObterContasBoleto();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ContaDto> ObterContas();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ContaDto> ObterContasComSaldo(bool consolidado);

        /// <summary>
        /// Returns the counter as a long for the one account given by contaReferencia.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        long ObterContadorAtualNossoNumero(string contaReferencia);
    }
}
