/*
 * Declares a REST contract for a data-collector client, exposed over webHttp with JSON responses:
 * a release-code check, a paged user listing and two POST operations that accept a JSON payload.
 * It declares no fault contracts, and its release and user routes repeat those declared in
 * IMobileModuleService.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IColetorDadosModuleService
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterCodigoRelease/",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        int ObterCodigoRelease();

        /// <summary>
        /// Path segments bind by name to the string parameters, so page and size arrive as text;
        /// for example, /ObterUsuarios/2/50 gives pagina "2" and tamanho "50".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterUsuarios/{pagina}/{tamanho}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped,
                   UriTemplate = "/SalvarConferenciaEstoque")]
        Task<ResultadoDto> SalvarConferenciaEstoque(string conferenciaEstoque);

        /// <summary>
        /// The body is wrapped, so the request is an object with a conferenciaEstoque member whose
        /// value is itself a string; AtualizarPrecos reuses that parameter name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped,
                   UriTemplate = "/AtualizarPrecos")]
        Task<ResultadoDto> AtualizarPrecos(string conferenciaEstoque);
    }
}
