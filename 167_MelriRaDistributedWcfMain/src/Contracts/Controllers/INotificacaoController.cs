/*
 * Exposes the notification options and message sending at the service root. Both operations use
 * the URI "/" and are told apart only by HTTP method.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface INotificacaoController
    {
        [OperationContract]
        [WebInvoke(
            Method = "GET",
            UriTemplate = "/",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<OpcaoNotificacaoDto>>> Obter();

        /// <summary>
        /// The wrapped body style means the JSON body must be an object keyed by the parameter
        /// name, e.g. {"notificacaoMensagem": "..."}, and the void return sends no payload back.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped,
            UriTemplate = "/")]
        void EnviarMensagem(string notificacaoMensagem);
    }
}
