/*
 * Declares the JSON routes that issue a mobile session token and end one.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IAuthController
    {
        /// <summary>
        /// Credentials arrive in the JSON body as IdentityMobileDto, and the token comes back as
        /// the ApiData payload string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "v1/", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<string>> ObterToken(IdentityMobileDto identity);

        /// <summary>
        /// This operation is synchronous. token is not named in the UriTemplate, so WCF reads it
        /// from the request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "v1/logoff", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ApiData<bool> LogOff(string token);
    }
}
