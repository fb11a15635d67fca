/*
 * Builds the request for a merchant's interruptions. merchantId, set through ComMerchantId, is the
 * only value, and it goes into the path, not the JSON.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Interruptions
{
    /// <summary>
    /// Reads the interruptions (closed periods) of a merchant.
    /// </summary>
    public class ListInterruptions : RequisicaoIfood
    {
        public static ListInterruptions Criar()
        {
            return new ListInterruptions();
        }

        /// <summary>
        /// Read after ComMerchantId, because a null id gives merchants//interruptions.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"merchant/{GetVersao()}/merchants/{merchantId}/interruptions";

        [JsonIgnore]
        public string merchantId { get; set; }

        public ListInterruptions ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }
    }
}
