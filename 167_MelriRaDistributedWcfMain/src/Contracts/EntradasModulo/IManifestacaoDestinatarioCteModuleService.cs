/*
 * Declares the CTe recipient-manifestation service on top of the inherited advanced-search
 * contract. It offers a paged search, a document query, history appends, a reset operation and a
 * lookup by access key, and each operation can fail with ApplicationServiceError.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo
{
    [ServiceContract]
    [Protected]
    public interface IManifestacaoDestinatarioCteModuleService : IPesquisaAvancadaService
    {
        /// <summary>
        /// Takes the search criteria as a PesquisaDto and returns one page as PaginaEntityDto, next
        /// to the operations inherited from IPesquisaAvancadaService.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarManifestacoesDestinatarioCteAsync(PesquisaDto pesquisaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ManifestacaoDestinatarioCteDto>> ConsultarDocumentos();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestacaoDestinatarioCteDto> AdicionarHistoricoAsync(HistoricoManifestacaoDestinatarioCteDto historico);

        /// <summary>
        /// This takes no input and returns void, so the caller learns of failure only through the
        /// declared ApplicationServiceError fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ZerarNsuNfe();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestacaoDestinatarioCteDto> VerificarCteJaCadastradoPorChaveAcesso(string chaveAcesso);
    }
}
