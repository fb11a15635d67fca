/*
 * Declares a WCF service contract for MensagemWhatsappModeloDto that extends six interfaces, four
 * of them generic over that DTO, and adds one lookup keyed by a string.
 */
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IMensagemWhatsappModeloModuleService : ICrudService<MensagemWhatsappModeloDto>,
                                                            IHybridService<MensagemWhatsappModeloDto>,
                                                            IPesquisarAtivos,
                                                            IAtualizar<MensagemWhatsappModeloDto>,
                                                            IPesquisarInativos,
                                                            IAdicionar<MensagemWhatsappModeloDto>
    {
        /// <summary>
        /// Replies with one DTO rather than a list, with ApplicationServiceError as its only
        /// declared fault detail.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MensagemWhatsappModeloDto> ObterPorReferencia(string referencia);
    }
}
