/*
 * WCF service contract for the life of a ManifestoEletronicoDocumentoFiscalDto: creation and
 * update, both directly and through the reference-based base services, paged search, transmission,
 * status query, cancellation, closing, driver and payment additions, Ciot generation and Damdfe
 * printing. Most operations find a manifest by its mdfeReferencia string. Normal printing and
 * closing take an access key instead, so a caller needs the right identifier for each step. Every
 * operation declared here lists ApplicationServiceError as its fault.
 */
using System.Threading.Tasks;
using System.ServiceModel;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [Protected]
    public interface IManifestoEletronicoDocumentoFiscalModuleService : IReferenciaAdicionarService<ManifestoEletronicoDocumentoFiscalDto>,
        IReferenciaAtualizarService<ManifestoEletronicoDocumentoFiscalDto>,
        IAdicionar<ManifestoEletronicoDocumentoFiscalDto>,
        IAtualizar<ManifestoEletronicoDocumentoFiscalDto>
    {
        /// <summary>
        /// Returns one page wrapped in PaginaEntityDto, chosen by the criteria in PesquisaDto,
        /// rather than a plain list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MelriRa.Application.Main.Dto.PaginaEntityDto> PesquisarAsync(MelriRa.Application.Main.Dto.PesquisaDto pesquisaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestoEletronicoDocumentoFiscalDto> TransmitirAsync(ManifestoEletronicoDocumentoFiscalDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestoEletronicoDocumentoFiscalDto> CancelarAsync(string mdfeReferencia, string justificativa);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarCondutor(string mdfeRereferencia, CondutorDto condutor);

        /// <summary>
        /// Normal printing is looked up by access key, while the contingency variant below takes
        /// the mdfeReferencia instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImpressaoDFeDto> ObterDamdfeParaImpressao(string chaveAcesso);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ImpressaoDFeDto> ObterDamdfeParaImpressaoContingencia(string mdfeReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestoEletronicoDocumentoFiscalDto> ConsultarSituacao(ManifestoEletronicoDocumentoFiscalDto dto);

        /// <summary>
        /// Like AdicionarCondutor, this returns the whole updated manifest. WCF passes arguments by
        /// value, so the client must use the returned DTO and not its own copy.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarPagamento(string mdfeReferencia, PagamentoMdfeDto pagamentoMdfeDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestoEletronicoDocumentoFiscalDto> Encerrar(string chaveAcesso, string protocoloAutorizacao);

        /// <summary>
        /// Returns void but is still request-reply, because IsOneWay is not set. The caller waits
        /// until the operation finishes and receives any fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RecriarXml(ManifestoEletronicoDocumentoFiscalDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Result<PefDeclaracaoOperacaoTransporteResponseDto>> GerarCiot(ManifestoEletronicoDocumentoFiscalDto dto);

        /// <summary>
        /// Despite its Async suffix, the signature returns the DTO directly rather than a Task.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ManifestoEletronicoDocumentoFiscalDto ObterPorReferenciaAsync(string mdfeReferencia);
    }
}
