/*
 * Exposes user operations to HTTP clients as JSON GET endpoints. They cover a testar check, paged
 * lists of users and EmpresaMobileDto records, authentication, revalidation and logoff. Every
 * result is wrapped in ApiData except logoff, which returns a bare Task.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IUsuariosApiService
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
        UriTemplate = "/testar",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        ApiData<bool> testar();

        /// <summary>
        /// The template has no literal prefix, so a two-segment path such as /2/50 lands here with
        /// pagina "2" and tamanho "50" as strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        UriTemplate = "/{pagina}/{tamanho}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<UsuarioMobileDto>>> obter(string pagina, string tamanho);

        [OperationContract]
        [WebInvoke(Method = "GET",
        UriTemplate = "/emitentes/{pagina}/{tamanho}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<EmpresaMobileDto>>> emitentes(string pagina, string tamanho);

        /// <summary>
        /// Reads nothing from the URI, and the token comes back as ApiData&lt;string&gt;. revalidar
        /// has the same shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        UriTemplate = "/autenticar",
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<string>> autenticar();

        [OperationContract]
        [WebInvoke(Method = "GET",
        UriTemplate = "/revalidar",
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<string>> revalidar();

        /// <summary>
        /// The user name and token travel as path segments. The caller must URI-escape both,
        /// because a slash in either value would split the path and miss this template.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        UriTemplate = "/logoff/{nomeUsuario}/{token}",
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        Task ExecutarLogOff(string nomeUsuario, string token);
    }
}
