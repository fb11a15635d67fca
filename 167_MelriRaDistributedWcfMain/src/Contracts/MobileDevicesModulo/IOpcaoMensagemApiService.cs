/*
 * Declares a REST contract with one asynchronous JSON GET at the service root that returns the
 * available notification options as a sequence of OpcaoNotificacaoDto, wrapped in ApiData.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IOpcaoMensagemApiService
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<OpcaoNotificacaoDto>>> Obter();
    }
}
