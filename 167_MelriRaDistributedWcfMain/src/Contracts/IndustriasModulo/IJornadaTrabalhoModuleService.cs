/*
 * Pairs a parameterless ObterAsync with SalvarAsync for JornadaTrabalhoDto. Unlike the
 * EncargoSocial and MaoObra contracts, SalvarAsync here returns the DTO, so clients can use the
 * saved state without reloading it.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo
{
    [Protected]
    [ServiceContract]
    public interface IJornadaTrabalhoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<JornadaTrabalhoDto> ObterAsync();
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<JornadaTrabalhoDto> SalvarAsync(JornadaTrabalhoDto dto);
    }
}
