/*
 * Declares a WCF contract for correction letters that inherits advanced search, add and update
 * operations and adds two task-based calls. One sends a letter by id and returns its DTO, and the
 * other returns XML text looked up by access key. Both can report failures as typed
 * ApplicationServiceError faults.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface ICartaCorrecaoModuleService : IPesquisaAvancadaService, IAdicionar<CartaCorrecaoDto>, IAtualizar<CartaCorrecaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CartaCorrecaoDto> TransmitirAsync(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ObterXmlCartaCorrecaoAsync(string chaveAcesso);
    }
}
