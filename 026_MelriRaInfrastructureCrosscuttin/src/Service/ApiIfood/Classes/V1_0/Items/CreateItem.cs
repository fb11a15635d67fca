/*
 * Builds the request that places one product in a category as an item. merchantId, categoryId and
 * productId are JsonIgnore and only fill the path, while status, price, externalCode and index are
 * serialized. Criar starts the chain, and each Com method sets one value and returns the same
 * object.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items
{
    /// <summary>
    /// Puts a product in a category as an item, with its price, status, code and position.
    /// </summary>
    public class CreateItem : RequisicaoIfood
    {
        public static CreateItem Criar()
        {
            return new CreateItem();
        }

        /// <summary>
        /// Each id is read on every evaluation, and a null one leaves an empty segment.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/categories/{categoryId}/products/{productId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string categoryId { get; set; }

        [JsonIgnore]
        public string productId { get; set; }

        /// <summary>
        /// status is sent as given; nothing here checks its value.
        /// </summary>
        public string status { get; set; }

        public Price price { get; set; }

        public string externalCode { get; set; }

        /// <summary>
        /// Because it is an int, it is serialized as 0 when ComIndex is not called.
        /// </summary>
        public int index { get; set; }

        public CreateItem ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public CreateItem ComCategoryId(string valor)
        {
            categoryId = valor;
            return this;
        }

        public CreateItem ComProductId(string valor)
        {
            productId = valor;
            return this;
        }

        public CreateItem ComStatus(string valor)
        {
            status = valor;
            return this;
        }

        public CreateItem ComPrice(Price valor)
        {
            price = valor;
            return this;
        }

        public CreateItem ComExternalCode(string valor)
        {
            externalCode = valor;
            return this;
        }

        public CreateItem ComIndex(int valor)
        {
            index = valor;
            return this;
        }
    }
}
