/*
 * Builds a request naming one product of a merchant. Both ids go into the path and are
 * [JsonIgnore], so no property is left for a JSON body.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// Removes a product of a merchant.
    /// </summary>
    public class DeleteProduct : RequisicaoIfood
    {
        public static DeleteProduct Criar()
        {
            return new DeleteProduct();
        }

        /// <summary>
        /// Both ids must be set before this is read; a missing one leaves an empty path segment.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/products/{productId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string productId { get; set; }

        public DeleteProduct ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public DeleteProduct ComProductId(string valor)
        {
            productId = valor;
            return this;
        }
    }
}
