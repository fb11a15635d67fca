using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Reads the virtual bag (the market-order form) of an order by its id.
    /// </summary>
    public class GetOrderVirtualBag : RequisicaoIfood
    {
        public static GetOrderVirtualBag Criar()
        {
            return new GetOrderVirtualBag();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}/virtualBag";

        [JsonIgnore]
        public string id { get; set; }

        public GetOrderVirtualBag ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
