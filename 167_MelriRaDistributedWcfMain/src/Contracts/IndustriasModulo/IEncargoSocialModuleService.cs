/*
 * Pairs a parameterless ObterDtoAsync with SalvarAsync for EncargoSocialDto. SalvarAsync returns
 * only a Task, so a caller needing the saved state must call ObterDtoAsync again.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo
{
    [Protected]
    [ServiceContract]
    public interface IEncargoSocialModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<EncargoSocialDto> ObterDtoAsync();
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SalvarAsync(EncargoSocialDto dto);
    }
}
