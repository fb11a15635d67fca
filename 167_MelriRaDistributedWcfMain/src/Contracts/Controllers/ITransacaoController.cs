/*
 * Declares the versioned JSON-over-HTTP endpoints for mobile transactions. They cover lookups,
 * state changes keyed by a reference in the path, and posts that carry a DTO body. Every operation
 * is asynchronous and wraps its payload in ApiData, so callers unwrap the same envelope whether
 * the result is a transaction, a flag, a string, a status or a print layout.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface ITransacaoController
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obtertransacao", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<TransacaoMobileDto>> ObterTransacao();

        /// <summary>
        /// The {numeroPdv} segment binds by name to the string parameter. WCF binds URI path
        /// variables only to string parameters, which is why the ids and references in these
        /// templates are strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obtertransacaopornumeropdv/{numeroPdv}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<TransacaoMobileDto>> ObterTransacaoPorNumeroPdv(string numeroPdv);

        /// <summary>
        /// Transacionar and Cancelar are POSTs with no body. The transaction reference comes only
        /// from the path segment, and the result comes back as a boolean inside ApiData.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/transacionar/{transacaoReferencia}")]
        Task<ApiData<bool>> Transacionar(string transacaoReferencia);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/cancelar/{transacaoReferencia}")]
        Task<ApiData<bool>> Cancelar(string transacaoReferencia);

        /// <summary>
        /// The template has no variables. With WCF's default bare body style, the whole JSON
        /// request body is deserialized as the single TransacaoMobileDto parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/concluir/")]
        Task<ApiData<bool>> Concluir(TransacaoMobileDto dto);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/adicionar/")]
        Task<ApiData<string>> Adicionar(AdicionarTransacaoDto adicionarTransacaoDto);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterstatus/{id}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<CodigoDescricaoDto>> ObterStatus(string id);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/salvarimpressocomprovante/")]
        Task<ApiData<bool>> SalvarImpressoComprovante(ImpressoComprovanteMobileDto impressoComprovante);

        /// <summary>
        /// This is a POST rather than a GET because its criteria travel as a JSON body, and a GET
        /// operation cannot take a body parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/obterimpressao/")]
        Task<ApiData<Impressao>> ObterImpressao(ObterImpressaoMobileDto obterImpressaoMobileDto);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/obterporidtransacao/{id}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<TransacaoDto>> ObterPorIdTransacao(string id);
    }
}
