/*
 * Declares the WCF service contract for AgrupamentoQuartoDto records. Clients get the operations
 * of the inherited generic interfaces plus four lookups added here: two return results directly
 * and two return tasks. Every added operation lists ApplicationServiceError as its fault detail,
 * so a service-side error can reach the client as a typed fault instead of a generic one.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using Application.Core.Cadastros.AgrupamentoQuarto.Interfaces;
    using global::MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Distributed.Wcf.Core.Contracts;
    using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Infra.AutoMapper;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [ServiceContract]
    [ProtectedAttribute]
    public interface IAgrupamentoQuartoModuleService : ICrudService<AgrupamentoQuartoDto>, IHybridService<AgrupamentoQuartoDto>, IPesquisarAtivos, IAtualizar<AgrupamentoQuartoDto>, IPesquisarInativos, IAdicionar<AgrupamentoQuartoDto>, IReferenciaAtualizarService<AgrupamentoQuartoDto>, IReferenciaAdicionarService<AgrupamentoQuartoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AgrupamentoQuartoDto> ObterAgrupamentosAtivos();

        /// <summary>
        /// This is the only lookup keyed by an int rather than a string reference. WCF unwraps the
        /// Task return, so on the wire it is an ordinary request-reply operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<AgrupamentoQuartoDto> ObterAgrupamentoQuartoEspecifico(int numeroQuarto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        AgrupamentoQuartoDto ObterAgrupamentosReferencia(string referencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgrupamentoQuartoDto>> ObterAgrupamentosRelatorio(string agrupamentoReferencia);
    }
}
