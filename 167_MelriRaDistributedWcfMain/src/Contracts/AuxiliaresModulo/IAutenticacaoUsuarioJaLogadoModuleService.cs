/*
 * Declares a WCF contract with a single parameterless Task operation. It is not marked one-way, so
 * the caller still waits for the reply and can receive an ApplicationServiceError fault.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IAutenticacaoUsuarioJaLogadoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task RemoverUsuarioAsync();
    }
}
