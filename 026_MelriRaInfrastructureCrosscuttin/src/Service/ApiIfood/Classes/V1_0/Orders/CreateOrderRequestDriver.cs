/*
 * Builds the request that asks for a driver. Criar starts an instance, ComId sets the order id and
 * returns the same object, and Endpoint places that id before requestDriver.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Asks the marketplace for a driver for an order.
    /// </summary>
    public class CreateOrderRequestDriver : RequisicaoIfood
    {
        public static CreateOrderRequestDriver Criar()
        {
            return new CreateOrderRequestDriver();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/requestDriver";

        [JsonIgnore]
        public string id { get; set; }

        public CreateOrderRequestDriver ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
