/*
 * Declares the ordem de serviço contract, following the same commit, uncommitted-printout and
 * stored-PDF pattern as the other movimentação controllers. It also lists the available status
 * types and updates a status, returning the full updated movimentação. Attachments are uploaded in
 * one POST body. The attachment routes nest: two path variables list summaries for a movimentação
 * and objeto pair, and a third variable selects one image by file name.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IOrdemServicoController
    {
        /// <summary>
        /// The bare JSON body is deserialized straight into MovimentacaoMobileDto, and the
        /// committed result comes back as DadosMovimentacaoMobileDto.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1")]
        Task<ApiData<DadosMovimentacaoMobileDto>> EfetivarDocumentoAuxiliarVendaOrdemServico(
            MovimentacaoMobileDto dto);

        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/obterpdf")]
        Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterImpressoDocumentoAuxiliarVendaOrdemServicoSemEfetivar(
            MovimentacaoMobileDto dto);

        /// <summary>
        /// The query variable imagensanexas binds to imprimirImagensAnexas as a string, and if the
        /// query string is left out the route still matches and the parameter is null.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/pdf/{id}?imagensanexas={imprimirImagensAnexas}")]
        Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterPdfDavOs(string id, string imprimirImagensAnexas);
        
        /// <summary>
        /// This literal route takes no input, and its result is the set of
        /// TipoStatusDocumentoAuxiliarOrdemServicoDto values.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/obtertiposstatus",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto>>> ObterTiposStatus();
        
        /// <summary>
        /// It returns the whole MovimentacaoCompletaMobileDto instead of a flag, so the caller
        /// receives the movimentação in the state the implementation returns.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/atualizarstatusordemservico")]
        Task<ApiData<MovimentacaoCompletaMobileDto>> AtualizarStatusOrdemServico(
            StatusOrdemServicoDto dto);
        
        /// <summary>
        /// All attachments go in a single JSON body, and the result is a collection of
        /// ResultadoFotoAnexoMobileDto and not a single success flag.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/adicionaranexosobjeto")]
        Task<ApiData<IEnumerable<ResultadoFotoAnexoMobileDto>>> AdicionarAnexosObjetoOrdemServico(
            AnexosObjetoMobileDto dto);

        /// <summary>
        /// The two path variables pick the movimentação and objeto whose attachment summaries are
        /// listed.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/anexosobjeto/{movimentacaoReferencia}/{objetoReferencia}")]
        Task<ApiData<IEnumerable<AnexoObjetoResumoMobileDto>>> ObterAnexosObjetoOrdemServico(
            string movimentacaoReferencia, string objetoReferencia);

        /// <summary>
        /// The extra fileName segment separates this route from the two-variable listing above, so
        /// it returns one AnexoObjetoImagemMobileDto.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/anexosobjeto/{movimentacaoReferencia}/{objetoReferencia}/{fileName}")]
        Task<ApiData<AnexoObjetoImagemMobileDto>> ObterAnexoObjetoImagemOrdemServico(
            string movimentacaoReferencia, string objetoReferencia, string fileName);
    }
}
