/*
 * Declares a REST contract with one JSON GET at /autoatendimento that returns the self-service
 * restaurant settings for mobile clients, wrapped in ApiData; it takes no input and declares no
 * fault contract.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [WebHttp]
    [ServiceContract]
    public interface IConfiguracaoApiService
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/autoatendimento",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ApiData<AutoatendimentoRestauranteMobileDto> Obter();
    }
}
