/*
 * Exposes person-related data as JSON over WCF's web HTTP model, with each operation routed by its
 * UriTemplate. The read operations are GET requests whose path segments carry paging and filter
 * values. The one write operation, salvarCliente, is a POST that takes its payload from the
 * request body. Every result comes wrapped in ApiData<T>.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [WebHttp]
    [ServiceContract]
    public interface IPessoasApiService
    {
        /// <summary>
        /// UriTemplate path variables bind to string parameters by name, so pagina and tamanho
        /// arrive as text and any numeric parsing is left to the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/emitentes/{pagina}/{tamanho}")]
        Task<ApiData<IEnumerable<EmpresaMobileDto>>> emitentes(string pagina, string tamanho);

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/frentistas/{pagina}/{tamanho}")]
        Task<ApiData<IEnumerable<FrentistaMobileDto>>> frentistas(string pagina, string tamanho);

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/administradorascartao")]
        Task<ApiData<IEnumerable<AdministradoraCartaoMobileDto>>> administradorasCartao();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/cliente/{documento}")]
        Task<ApiData<ClienteMobileDto>> cliente(string documento);

        /// <summary>
        /// dataHora is also a path segment, so its text must be valid inside a URL path. The
        /// contract fixes no date format for it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/clientes/{pagina}/{tamanho}/{dataHora}")]
        Task<ApiData<IEnumerable<ClienteMobileDto>>> clientes(string pagina, string tamanho, string dataHora);

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/vendedores/{pagina}/{tamanho}/{dataHora}")]
        Task<ApiData<IEnumerable<VendedorMobileDto>>> vendedores(string pagina, string tamanho, string dataHora);

        /// <summary>
        /// With BodyStyle Wrapped, the JSON body is an object with a member named cliente, after
        /// the parameter. Because that parameter is a String, the client's data reaches the service
        /// as text rather than as a ClienteMobileDto.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/salvarcliente")]
        Task<ApiData<ClienteMobileDto>> salvarCliente(String cliente);
    }
}
