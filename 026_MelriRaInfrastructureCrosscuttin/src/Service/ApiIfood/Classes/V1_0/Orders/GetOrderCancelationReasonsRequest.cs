/*
 * Builds the request that reads the cancellation reasons for an order. Criar starts an instance,
 * ComId sets the order id and returns the same object, and Endpoint places the id before
 * cancellationReasons.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Reads the reasons the merchant may give to cancel an order.
    /// </summary>
    public class GetOrderCancelationReasonsRequest : RequisicaoIfood
    {
        public static GetOrderCancelationReasonsRequest Criar()
        {
            return new GetOrderCancelationReasonsRequest();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/cancellationReasons";

        [JsonIgnore]
        public string id { get; set; }

        public GetOrderCancelationReasonsRequest ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
