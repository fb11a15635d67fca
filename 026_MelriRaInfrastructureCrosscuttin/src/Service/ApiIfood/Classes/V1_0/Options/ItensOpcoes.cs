/*
 * Groups request classes for the options of option groups; AssociateOptions builds the call that
 * places a product in a group at a position. Its Com methods each set one value and return the
 * same object. Endpoint carries every value in the path and query, so none of its own properties
 * reaches the JSON body.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options
{
    /// <summary>
    /// Requests about the options of option groups.
    /// </summary>
    public static class ItensOpcoes
    {
        /// <summary>
        /// Puts a product in an option group as an option, at a position; everything goes in the
        /// path and query.
        /// </summary>
        public class AssociateOptions : RequisicaoIfood
        {
            public static AssociateOptions Criar()
            {
                return new AssociateOptions();
            }

            /// <summary>
            /// optionIndex is an int written straight into the query. ComOptionIndex(3) gives
            /// associate?index=3, and a request built without it sends index=0.
            /// </summary>
            [JsonIgnore]
            public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/optionGroups/{optionGroupId}/products/{productId}/associate?index={optionIndex}";

            [JsonIgnore]
            public string merchantId { get; set; }

            [JsonIgnore]
            public string optionGroupId { get; set; }

            [JsonIgnore]
            public string productId { get; set; }

            [JsonIgnore]
            public int optionIndex { get; set; }

            public AssociateOptions ComMerchantId(string valor)
            {
                merchantId = valor;
                return this;
            }

            public AssociateOptions ComOptionGroupId(string valor)
            {
                optionGroupId = valor;
                return this;
            }

            public AssociateOptions ComProductId(string valor)
            {
                productId = valor;
                return this;
            }

            public AssociateOptions ComOptionIndex(int valor)
            {
                optionIndex = valor;
                return this;
            }
        }
    }
}
