/*
 * Builds the request that reads one order. Criar starts an instance, ComId sets the id and returns
 * the same object, and Endpoint appends that id to the orders path.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Reads one order by its id.
    /// </summary>
    public class GetOrder : RequisicaoIfood
    {
        public static GetOrder Criar()
        {
            return new GetOrder();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/orders/{id}";

        [JsonIgnore]
        public string id { get; set; }

        public GetOrder ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
