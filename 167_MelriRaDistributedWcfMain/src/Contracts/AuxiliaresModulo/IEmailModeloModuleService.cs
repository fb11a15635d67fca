/*
 * Declares the WCF contract, marked with ProtectedAttribute, for EmailModeloDto records. It
 * inherits the operations of ICrudService, IHybridService, IPesquisarAtivos, IPesquisarInativos,
 * IAtualizar and IAdicionar, and adds one lookup by reference string that declares
 * ApplicationServiceError as fault detail.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IEmailModeloModuleService : ICrudService<EmailModeloDto>, IHybridService<EmailModeloDto>, IPesquisarAtivos, IAtualizar<EmailModeloDto>, IPesquisarInativos, IAdicionar<EmailModeloDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<EmailModeloDto> ObterPorReferencia(string referencia);
    }
}
