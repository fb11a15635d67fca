/*
 * Builds the request that marks an order as dispatched. Criar starts an instance, ComId sets the
 * order id and returns the same object, and Endpoint places the id before dispatch.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Tells that an order left for delivery.
    /// </summary>
    public class CreateOrderDispatch : RequisicaoIfood
    {
        public static CreateOrderDispatch Criar()
        {
            return new CreateOrderDispatch();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/dispatch";

        [JsonIgnore]
        public string id { get; set; }

        public CreateOrderDispatch ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
