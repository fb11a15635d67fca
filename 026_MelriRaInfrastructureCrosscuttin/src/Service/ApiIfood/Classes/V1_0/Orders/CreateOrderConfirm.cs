/*
 * Builds the request that confirms an order. Criar starts an instance, ComId sets the order id and
 * returns the same object, and Endpoint places the id before confirm.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Confirms an order.
    /// </summary>
    public class CreateOrderConfirm : RequisicaoIfood
    {
        public static CreateOrderConfirm Criar()
        {
            return new CreateOrderConfirm();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/confirm";

        [JsonIgnore]
        public string id { get; set; }

        public CreateOrderConfirm ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
