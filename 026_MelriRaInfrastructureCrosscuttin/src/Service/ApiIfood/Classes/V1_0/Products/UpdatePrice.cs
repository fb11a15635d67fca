/*
 * Builds the price change for one product of a merchant through chained setters. merchantId goes
 * only into the path, while productId, price and resources form the JSON body.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// Changes the price of a product; several go in one request.
    /// </summary>
    public class UpdatePrice : RequisicaoIfood
    {
        public static UpdatePrice Criar()
        {
            return new UpdatePrice();
        }

        /// <summary>
        /// The path holds no product id, so the product is named in the body by productId. For
        /// example, merchantId m1 gives catalog/v1.0/merchants/m1/products/price.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/products/price";

        [JsonIgnore]
        public string merchantId { get; set; }

        public string productId { get; set; }

        public Price price { get; set; }

        /// <summary>
        /// A null array is omitted from the body under ClienteApiJson.ConfiguracaoJson. Its setter
        /// is spelled Comresources.
        /// </summary>
        public string[] resources { get; set; }

        public UpdatePrice ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public UpdatePrice ComProductId(string valor)
        {
            productId = valor;
            return this;
        }

        public UpdatePrice ComPrice(Price valor)
        {
            price = valor;
            return this;
        }

        public UpdatePrice Comresources(string[] valor)
        {
            resources = valor;
            return this;
        }
    }
}
