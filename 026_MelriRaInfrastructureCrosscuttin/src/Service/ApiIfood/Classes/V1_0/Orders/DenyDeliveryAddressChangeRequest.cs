/*
 * Builds the request that refuses a consumer's change of address. Criar starts an instance, ComId
 * sets the order id and returns the same object, and Endpoint places that id before
 * denyDeliveryAddressChange.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Denies the consumer's change of delivery address.
    /// </summary>
    public class DenyDeliveryAddressChangeRequest : RequisicaoIfood
    {
        public static DenyDeliveryAddressChangeRequest Criar()
        {
            return new DenyDeliveryAddressChangeRequest();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/denyDeliveryAddressChange";

        [JsonIgnore]
        public string id { get; set; }

        public DenyDeliveryAddressChangeRequest ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
