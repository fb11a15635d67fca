/*
 * Builds the request that denies a consumer's cancellation. Criar starts an instance, ComId sets
 * the order id and returns the same object, and Endpoint places that id before denyCancellation in
 * the path.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Denies the consumer's request to cancel an order.
    /// </summary>
    public class CreateOrderDenyACancellationRequest : RequisicaoIfood
    {
        public static CreateOrderDenyACancellationRequest Criar()
        {
            return new CreateOrderDenyACancellationRequest();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/denyCancellation";

        [JsonIgnore]
        public string id { get; set; }

        public CreateOrderDenyACancellationRequest ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
