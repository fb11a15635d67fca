/*
 * Builds the request that removes an item from a category entirely through the path, since all
 * three ids are JsonIgnore. Each id has two builders, such as ComItemId and ComItem, that set the
 * same property, so when both are called the later value is kept.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items
{
    /// <summary>
    /// Takes an item out of a category.
    /// </summary>
    public class DeleteItem : RequisicaoIfood
    {
        public static DeleteItem Criar()
        {
            return new DeleteItem();
        }

        /// <summary>
        /// itemId takes the place where CreateItem puts productId, so the path that deletes an item
        /// matches the one that created it with the same ids.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/categories/{categoryId}/products/{itemId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string categoryId { get; set; }

        [JsonIgnore]
        public string itemId { get; set; }

        public DeleteItem ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public DeleteItem ComMerchant(string valor)
        {
            merchantId = valor;
            return this;
        }

        public DeleteItem ComCategoryId(string valor)
        {
            categoryId = valor;
            return this;
        }

        public DeleteItem ComCategoria(string valor)
        {
            categoryId = valor;
            return this;
        }

        public DeleteItem ComItemId(string valor)
        {
            itemId = valor;
            return this;
        }

        public DeleteItem ComItem(string valor)
        {
            itemId = valor;
            return this;
        }
    }
}
