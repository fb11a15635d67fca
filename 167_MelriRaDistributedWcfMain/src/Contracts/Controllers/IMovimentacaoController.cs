/*
 * Declares the HTTP/JSON contract that mobile clients use for movimentação (saída) operations,
 * each mapped to a method whose result comes wrapped in ApiData<T>. Path variables bind by name to
 * string parameters, so ids and the printing width arrive as text and the implementation must
 * parse them. POST operations read their single parameter from the JSON request body. Routes that
 * share a prefix are told apart by HTTP method, by segment count or by a literal segment.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    /// <summary>
    /// Every Method/UriTemplate pair must stay unique, because WCF refuses to open a host whose
    /// dispatch table holds two equivalent templates.
    /// </summary>
    [ServiceContract]
    [WebHttp]
    public interface IMovimentacaoController
    {
        /// <summary>
        /// GET v1/saida/{id} does not clash with POST v1/saida/pdv, because matching also checks
        /// the HTTP method.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/{id}")]
        Task<ApiData<DadosMovimentacaoMobileDto>> ObterId(string id);

        /// <summary>
        /// With the default bare body style, the JSON body is the MovimentacaoMobileDto object
        /// itself and is not keyed by the parameter name.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/pdv")]
        Task<ApiData<DadosMovimentacaoMobileDto>> EfetivarDocumentoFiscalConsumidorFinal(MovimentacaoMobileDto dto);

        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/email")]
        Task<ApiData<bool>> EnviarEmail(MovimentacaoMobileEnvioEmailDto dto);

        /// <summary>
        /// This route has one more segment than v1/saida/{id}, so it never competes with ObterId.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/dfe/{movimentacaoMobileReferencia}")]
        Task<ApiData<DadosMovimentacaoMobileDto>> ObterArquivosDocumentoFiscalEletronico(
            string movimentacaoMobileReferencia);

        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/dfe/impressao/{documentoFiscalId}")]
        Task<ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>> ObterDadosImpressao(string documentoFiscalId);

        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/obteritensdav/{numeroDav}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<MesaContaMobileDto>> ObterItensDav(string numeroDav);

        /// <summary>
        /// The literal segment pendentes is preferred over the {movimentacaoReferencia} variable of
        /// the GET route below, so a reference spelled "pendentes" is routed here.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/documentosauxiliaresvenda/pendentes",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<MovimentacaoSimplificadaMobileDto>>> ObterDocumentosAuxiliaresVendaPendentes();

        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/documentosauxiliaresvenda/todos/{codigoOrigem}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<MovimentacaoSimplificadaMobileDto>>> ObterDocumentosAuxiliaresVendaPorTipo(
            string codigoOrigem);

        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/documentosauxiliaresvenda/{movimentacaoReferencia}",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<MovimentacaoCompletaMobileDto>> ObterMovimentacaoCompletaMobilePorId(
            string movimentacaoReferencia);

        /// <summary>
        /// This is a POST, so the list of references can travel in the body as a bare JSON array
        /// and not in the URI.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            UriTemplate = "v1/movimentacoes/status",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<List<MovimentacaoStatusMobileDto>>> ObterMovimentacaoStatusMobilePorIds(
            List<string> movimentacaoReferencias);

        /// <summary>
        /// Both values are path segments and therefore strings, so the implementation must parse
        /// any numeric meaning of larguraBobinaImpressao.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/dfe/impressaodocumentofiscalconsumidorfinal/{documentoFiscalId}/{larguraBobinaImpressao}")]
        Task<ApiData<DadosMovimentacaoMobileDto>> ObterDadosImpressaoDocumentoFiscalConsumidorFinal(
            string documentoFiscalId, string larguraBobinaImpressao);

        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/atualizarsituacao")]
        Task<ApiData<MovimentacaoCompletaMobileDto>> AtualizarSituacao(SituacaoDto dto);

        /// <summary>
        /// The cancellation is a POST with no body, and the identifier comes only from the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "v1/saida/pdv/cancelar/{documentoFiscalId}")]
        Task<ApiData<DadosMovimentacaoMobileDto>> CancelarDocumentoFiscal(string documentoFiscalId);
    }
}
