/*
 * Declares the JSON routes that list and save EtiquetaConfiguracaoMobileDto entries.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IEtiquetaConfiguracaoController
    {
        /// <summary>
        /// GET on v1/ with no parameters returns the full list the implementation produces.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<EtiquetaConfiguracaoMobileDto>>> Obter();

        /// <summary>
        /// POST on v1 takes the DTO as its JSON body. It differs from the GET route only by verb
        /// and the trailing slash, and returns the saved DTO.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "v1", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<EtiquetaConfiguracaoMobileDto>> Salvar(EtiquetaConfiguracaoMobileDto dto);
    }
}
