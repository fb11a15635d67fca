/*
 * Builds the request that accepts a consumer's change of address. Criar starts an instance, ComId
 * sets the order id and returns the same object, and Endpoint places that id in the order path
 * after the segment from GetVersao.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Accepts the consumer's change of delivery address.
    /// </summary>
    public class AcceptDeliveryAddressChangeRequest : RequisicaoIfood
    {
        public static AcceptDeliveryAddressChangeRequest Criar()
        {
            return new AcceptDeliveryAddressChangeRequest();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/acceptDeliveryAddressChange";

        [JsonIgnore]
        public string id { get; set; }

        public AcceptDeliveryAddressChangeRequest ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
