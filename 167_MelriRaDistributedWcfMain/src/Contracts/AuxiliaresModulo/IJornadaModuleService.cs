/*
 * Declares a WCF service contract that opens and closes a JornadaDto, returns the currently open
 * one, and supplies a JornadaDto for opening. These sit on top of the operations inherited from
 * IPesquisarAtivos.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IJornadaModuleService
        : IPesquisarAtivos
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Abrir(JornadaDto jornada);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Fechar(JornadaDto jornada);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<JornadaDto> ObterJornadaAberta();
        /// <summary>
        /// Synchronous, unlike the other three operations, so it returns the DTO directly rather
        /// than a task.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        JornadaDto ObterDadosAberturaJornada();
    }
}
