/*
 * Generic WCF contract with one parameterless Task operation returning a TDto. Deriving contracts
 * such as IAlteracaoRapidaModuleService close TDto to a concrete type, which WCF needs before it
 * can host the contract.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IReferenciaAdicionarService<TDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> ObterDtoAsync();
    }
}
