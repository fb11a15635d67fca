/*
 * Declares one JSON GET route that returns a single MesaContaMobileDto for a given number.
 */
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
    public interface IMesaContaController
    {
        /// <summary>
        /// numeroMesaConta arrives as a string path segment, so parsing it into a number happens in
        /// the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{numeroMesaConta}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<MesaContaMobileDto>> Obter(string numeroMesaConta);
    }
}
