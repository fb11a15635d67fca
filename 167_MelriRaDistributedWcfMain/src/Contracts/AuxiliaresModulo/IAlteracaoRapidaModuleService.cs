/*
 * Declares a WCF contract over AlteracaoRapidaDto. Executar runs asynchronously and returns a
 * result DTO, and Consultar fetches a result by id. The ObterDtoAsync operation inherited from
 * IReferenciaAdicionarService returns an AlteracaoRapidaDto to the caller.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IAlteracaoRapidaModuleService : IReferenciaAdicionarService<AlteracaoRapidaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<AlteracaoRapidaResultadoDto> Executar(AlteracaoRapidaDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        AlteracaoRapidaResultadoDto Consultar(string id);
    }
}
