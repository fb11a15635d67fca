/*
 * Asks for one page of a merchant's products. merchantId, limit and page all go into the path and
 * query string and are [JsonIgnore], so no property is left for a body.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// Reads one page of the products of a merchant.
    /// </summary>
    public class ListProduct : RequisicaoIfood
    {
        public static ListProduct Criar()
        {
            return new ListProduct();
        }

        /// <summary>
        /// limit and page are always written, even at their default of 0. For example, merchantId
        /// m1, limit 50 and page 2 give catalog/v1.0/merchants/m1/products?limit=50&amp;page=2.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/products?limit={limit}&page={page}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public int limit { get; set; }

        [JsonIgnore]
        public int page { get; set; }

        public ListProduct ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public ListProduct ComLimit(int valor)
        {
            limit = valor;
            return this;
        }

        public ListProduct ComPage(int valor)
        {
            page = valor;
            return this;
        }
    }
}
