/*
 * Declares the WCF service contract for BicoDto records. To the inherited generic operations it
 * adds three synchronous reads and one task-based save of a batch of BicoDto, each with
 * ApplicationServiceError as its declared fault.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using Application.Core.Cadastros.Bicos.Interfaces;
    using global::MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Distributed.Wcf.Core.Contracts;
    using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Infra.AutoMapper;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [ServiceContract]
    [ProtectedAttribute]
    public interface IBicoModuleService : ICrudService<BicoDto>, IHybridService<BicoDto>, IPesquisarAtivos, IAtualizar<BicoDto>, IPesquisarInativos, IAdicionar<BicoDto>
    {
        /// <summary>
        /// Prices come back as a sequence of KeyValuePair entries, not a dictionary, so a caller
        /// converting them with ToDictionary throws if a key repeats.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<KeyValuePair<string, decimal>> ObterPrecosBicos();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<BicoDto> ObterBicos(IEnumerable<int> bicosNoSoftware);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<BicoDto> ObterTodosBicos();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task SalvarAlteracaoBico(IEnumerable<BicoDto> bicosDto);
    }
}
