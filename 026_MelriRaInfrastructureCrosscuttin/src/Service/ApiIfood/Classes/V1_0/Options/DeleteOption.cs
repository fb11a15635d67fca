/*
 * Builds the request that removes an option from an option group, with each id set through a
 * chained Com method. All four ids are JsonIgnore and appear only in the path that Endpoint
 * builds.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options
{
    /// <summary>
    /// Removes an option (a product) from an option group.
    /// </summary>
    public class DeleteOption : RequisicaoIfood
    {
        public static DeleteOption Criar()
        {
            return new DeleteOption();
        }

        /// <summary>
        /// The last segment takes optionId when it is not null and falls back to productId
        /// otherwise. With optionId unset and productId "p1", the path ends in options/p1. An empty
        /// optionId is not null, so it still wins.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/optionGroups/{optionGroupId}/options/{optionId ?? productId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string optionGroupId { get; set; }

        [JsonIgnore]
        public string optionId { get; set; }

        [JsonIgnore]
        public string productId { get; set; }

        public DeleteOption ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public DeleteOption ComOptionGroupId(string valor)
        {
            optionGroupId = valor;
            return this;
        }

        public DeleteOption ComOptionId(string valor)
        {
            optionId = valor;
            return this;
        }

        public DeleteOption ComProductId(string valor)
        {
            productId = valor;
            return this;
        }
    }
}
