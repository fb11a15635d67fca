/*
 * Declares a WCF service contract for notification options with two request-reply operations.
 * Salvar sends a collection of OpcaoNotificacaoDto to the service, and Obter returns a collection
 * of the same DTO type. Both operations return Tasks and declare ApplicationServiceError faults.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.NotificacaoMensagem;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Cbta.Dto;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IOpcaoNotificacaoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Salvar(IEnumerable<OpcaoNotificacaoDto> dtos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<OpcaoNotificacaoDto>> Obter();
    }

}
