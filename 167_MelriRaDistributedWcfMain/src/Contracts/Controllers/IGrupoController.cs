/*
 * Declares one paged JSON GET route that returns SubGrupoMobileDto items.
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
    public interface IGrupoController
    {
        /// <summary>
        /// pagina, registros and lastTs are string path segments bound in that order. The element
        /// type is SubGrupoMobileDto even though the contract is IGrupoController.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{pagina}/{registros}/{lastTs}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<SubGrupoMobileDto>>> Obter(string pagina, string registros, string lastTs);
    }
}
