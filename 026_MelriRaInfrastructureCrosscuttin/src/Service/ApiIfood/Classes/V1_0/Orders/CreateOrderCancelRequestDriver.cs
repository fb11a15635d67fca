/*
 * Builds the request that withdraws a request for a driver. Criar starts an instance, ComId sets
 * the order id and returns the same object, and Endpoint places that id before
 * cancelRequestDriver.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Withdraws the request for a driver.
    /// </summary>
    public class CreateOrderCancelRequestDriver : RequisicaoIfood
    {
        public static CreateOrderCancelRequestDriver Criar()
        {
            return new CreateOrderCancelRequestDriver();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/cancelRequestDriver";

        [JsonIgnore]
        public string id { get; set; }

        public CreateOrderCancelRequestDriver ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
