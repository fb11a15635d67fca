/*
 * Contract for TransferenciaDto that inherits IAdicionar, the referencia add and update
 * interfaces, and IPesquisarAtivos. It adds a reversal that returns the DTO.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [Protected]
    [ServiceContract]
    public interface ITransferenciaModuleService : IAdicionar<TransferenciaDto>,
                                                   IReferenciaAdicionarService<TransferenciaDto>,
                                                   IReferenciaAtualizarService<TransferenciaDto>,
                                                   IPesquisarAtivos
    {
        /// <summary>
        /// Because this returns a Task, WCF strips the Async suffix and publishes the operation as
        /// Estornar.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TransferenciaDto> EstornarAsync(TransferenciaDto dto);
    }
}
