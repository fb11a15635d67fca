/*
 * Declares a REST contract with a single JSON POST at the service root; it accepts a notification
 * message as a string in a wrapped body, under the member notificacaoMensagem, and returns
 * nothing.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IMensagemApiService
    {
        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "/",
                   BodyStyle = WebMessageBodyStyle.Wrapped)]
        void EnviarMensagem(string notificacaoMensagem);
    }
}
