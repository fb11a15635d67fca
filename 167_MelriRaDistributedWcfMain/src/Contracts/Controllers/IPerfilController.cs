/*
 * Declares a single GET that returns the perfil list as PerfilMobileDto2 items.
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
    public interface IPerfilController
    {
        /// <summary>
        /// It takes no parameters, and the trailing slash in the template is part of the route.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "v1/",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<PerfilMobileDto2>>> Obter();
    }
}
