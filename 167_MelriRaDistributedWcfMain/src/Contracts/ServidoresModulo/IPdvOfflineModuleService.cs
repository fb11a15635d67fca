/*
 * Declares one parameterless, synchronous WCF operation returning a bool; unlike the SaidasModulo
 * contracts, it has no Protected attribute.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.ServidoresModulo
{
    [ServiceContract]
    public interface IPdvOfflineModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool VerificarAtivacaoPdvOffline();
    }
}
