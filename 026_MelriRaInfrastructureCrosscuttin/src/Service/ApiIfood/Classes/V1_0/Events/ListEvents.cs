/*
 * Builds the polling request for one merchant's events. The merchant id is Json-ignored and goes
 * only into the query string of the path.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Events
{
    /// <summary>
    /// Polls the order events not yet acknowledged for a merchant.
    /// </summary>
    public class ListEvents : RequisicaoIfood
    {
        public static ListEvents Criar()
        {
            return new ListEvents();
        }

        /// <summary>
        /// The id is placed as given after merchants=, so a null id sends merchants= with no value.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/events/polling?merchants={merchantId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        public ListEvents ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }
    }
}
