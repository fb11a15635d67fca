/*
 * Exposes one parameterless JSON GET at the v1 root that returns a string in ApiData. Unlike the
 * other controllers, it is synchronous and returns ApiData directly rather than a Task.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IVersaoServidorController
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        ApiData<string> Obter();
    }
}
