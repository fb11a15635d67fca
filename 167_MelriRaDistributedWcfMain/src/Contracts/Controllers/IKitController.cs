/*
 * Declares one paged JSON GET route that returns KitMobileDto items.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IKitController
    {
        /// <summary>
        /// pagina, registros and lastTs bind from string path segments in that order, and all three
        /// must be present for a request to match.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{pagina}/{registros}/{lastTs}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<KitMobileDto>>> Obter(string pagina, string registros, string lastTs);
    }
}
