/*
 * Exposes one parameterless JSON GET at the v1 root of the user service that returns a sequence of
 * UsuarioMobileDto2 items wrapped in ApiData, so the request carries no filter.
 */
using System.Collections.Generic;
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
    public interface IUsuarioController
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<UsuarioMobileDto2>>> Obter();
    }
}
