/*
 * Declares a REST contract with one JSON GET whose only path segment is the sales order number,
 * for example /123, and which returns that order wrapped in ApiData.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IPedidoVendaMobileApiService
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/{numero}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ApiData<PedidoVendaMobileDto> ObterPedido(string numero);
    }
}
