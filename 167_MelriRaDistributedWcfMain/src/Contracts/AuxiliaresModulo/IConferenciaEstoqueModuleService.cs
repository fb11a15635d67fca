/*
 * Declares a WCF contract over ConferenciaEstoqueDto. It combines the inherited ICrudService and
 * IHybridService operations with two that take a set of string ids. One lists unrelated items and
 * the other returns a sequence of merged records.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IConferenciaEstoqueModuleService :
        ICrudService<ConferenciaEstoqueDto>,
        IHybridService<ConferenciaEstoqueDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemConferenciaEstoqueDto>> ObterItensConferenciaEstoqueNaoRelacionados(IEnumerable<string> idsConferenciaEstoque);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ConferenciaEstoqueDto>> Unificar(IEnumerable<string> idsConferenciaEstoque);
    }
}
