/*
 * Declares one paged JSON GET route for DepartamentoMobileDto records.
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
    public interface IDepartamentoController
    {
        /// <summary>
        /// pagina, tamanho and lastTs bind in that order from path strings, so v1/1/50/0 passes
        /// "1", "50" and "0". Any parsing happens in the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{pagina}/{tamanho}/{lastTs}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<DepartamentoMobileDto>>> obter(string pagina, string tamanho, string lastTs);
    }
}
