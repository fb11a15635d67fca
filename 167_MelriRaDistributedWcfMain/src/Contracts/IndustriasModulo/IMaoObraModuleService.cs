/*
 * Has the same shape as the EncargoSocial contract but for MaoObraDto. A parameterless
 * ObterDtoAsync loads the DTO, and SalvarAsync returns only a Task, so nothing of the saved state
 * comes back.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.MaosObra;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo
{
    [Protected]
    [ServiceContract]
    public interface IMaoObraModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MaoObraDto> ObterDtoAsync();
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SalvarAsync(MaoObraDto dto);
    }
}
