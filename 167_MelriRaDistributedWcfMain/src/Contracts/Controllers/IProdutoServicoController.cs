/*
 * Serves company product and service listings, single lookups, images, stock and product updates
 * as JSON through WCF WebHttp. References and paging values arrive as strings bound from
 * UriTemplate path segments, and results are wrapped in ApiData. ObterImagemRenderizada instead
 * returns a raw Stream.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IProdutoServicoController
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{pagina}/{registros}/{lastTs}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<System.Collections.Generic.IEnumerable<ProdutoServicoEmpresaMobileDto>>> Obter(string pagina, string registros, string lastTs);

        /// <summary>
        /// This operation is synchronous. Its two-segment template
        /// v1/{produtoServicoEmpresaReferencia} differs in segment count from the four-segment
        /// paged Obter route, so the two cannot match the same URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{produtoServicoEmpresaReferencia}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ApiData<ProdutoServicoEmpresaMobileDto> ObterProdutoServicoEmpresa(string produtoServicoEmpresaReferencia);

        /// <summary>
        /// The image comes back as a string value inside ApiData, in contrast to the raw stream of
        /// ObterImagemRenderizada.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{produtoEmpresaReferencia}/imagem", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ApiData<string> ObterImagem(string produtoEmpresaReferencia);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/estoque/{estoqueReferencia}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<string>> ObterEstoque(string estoqueReferencia);

        /// <summary>
        /// Returning a Stream makes WebHttp send the bytes as a raw body, so the JSON
        /// ResponseFormat does not shape this reply. ServiceKnownType allows a MemoryStream to be
        /// returned as the concrete stream.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(MemoryStream))]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{produtoEmpresaReferencia}/imagemrenderizada", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Stream ObterImagemRenderizada(string produtoEmpresaReferencia);

        /// <summary>
        /// This is a Bare POST whose body is a ProdutoServicoMobileDto, while the reply carries a
        /// different type, ProdutoServicoEmpresaMobileDto.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "v1/produtoservico")]
        Task<ApiData<ProdutoServicoEmpresaMobileDto>> Alterar(ProdutoServicoMobileDto dto);
    }
}
