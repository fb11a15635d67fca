using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Tells that an order is ready to be picked up.
    /// </summary>
    public class CreateOrderReady : RequisicaoIfood
    {
        public static CreateOrderReady Criar()
        {
            return new CreateOrderReady();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/ready";

        [JsonIgnore]
        public string id { get; set; }

        public CreateOrderReady ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
