/*
 * Generic WCF contract with one Task operation that sends a TDto and gets a TDto back. A deriving
 * contract must close TDto to a concrete type for WCF to host it.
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
    public interface IReferenciaAtualizarService<TDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TDto> AtualizarDtoAsync(TDto dto);
    }
}
