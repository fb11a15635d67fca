/*
 * Builds the request that accepts a consumer's cancellation. Criar starts an instance, ComId sets
 * the order id and returns the same object for chaining, and Endpoint puts the id before
 * acceptCancellation in the order path.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Accepts the consumer's request to cancel an order.
    /// </summary>
    public class CreateOrderAcceptACancellationRequest : RequisicaoIfood
    {
        public static CreateOrderAcceptACancellationRequest Criar()
        {
            return new CreateOrderAcceptACancellationRequest();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/acceptCancellation";

        [JsonIgnore]
        public string id { get; set; }

        public CreateOrderAcceptACancellationRequest ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
