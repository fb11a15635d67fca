/*
 * Declares a WCF service contract with one asynchronous operation that returns a ResumoJornadaDto
 * for the record identified by a jornada reference string.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IJornadaRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoJornadaDto> ObterResumoJornada(string jornadaReferencia);
    }
}
