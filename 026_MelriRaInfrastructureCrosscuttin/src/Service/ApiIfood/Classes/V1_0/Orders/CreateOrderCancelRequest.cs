/*
 * Builds the merchant's cancellation request. Criar starts an instance, the Com methods set the
 * order id, reason and code and return the same object, and Endpoint puts the id in the path.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The merchant asks to cancel an order, with a reason and one of the cancellation codes.
    /// </summary>
    public class CreateOrderCancelRequest : RequisicaoIfood
    {
        public static CreateOrderCancelRequest Criar()
        {
            return new CreateOrderCancelRequest();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/requestCancellation";

        /// <summary>
        /// The id is JsonIgnore and travels only in the path, so the JSON holds just reason and
        /// cancellationCode, each null until its Com method runs.
        /// </summary>
        [JsonIgnore]
        public string id { get; set; }

        public string reason { get; set; }

        public string cancellationCode { get; set; }

        public CreateOrderCancelRequest ComId(string valor)
        {
            id = valor;
            return this;
        }

        public CreateOrderCancelRequest ComReason(string valor)
        {
            reason = valor;
            return this;
        }

        public CreateOrderCancelRequest ComCancellationCode(string valor)
        {
            cancellationCode = valor;
            return this;
        }
    }
}
