/*
 * Declares the protected SOAP contract for the cost simulator, with two read operations that both
 * return a SimuladorCustoDto and declare ApplicationServiceError faults; Obter takes a flag named
 * validar, and ObterParaCadastro takes no input.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo
{
    [ServiceContract]
    [Protected]
    public interface ISimuladorCustoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<SimuladorCustoDto> Obter(bool validar);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<SimuladorCustoDto> ObterParaCadastro();
    }
}
