/*
 * Builds the request that associates products with a category of a catalog. The three ids set
 * through the Com methods fill the path, and ComListItems supplies the CategoryItem list whose
 * productId values become the productIds query. items is not JsonIgnore, so the same list is also
 * serialized.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items
{
    /// <summary>
    /// Puts products in a category of a catalog as items; the products go in the query.
    /// </summary>
    public class AssociateItems : RequisicaoIfood
    {
        public static AssociateItems Criar()
        {
            return new AssociateItems();
        }

        /// <summary>
        /// A null items list counts as empty and yields productIds= with no value. Two items with
        /// productId a and b yield productIds=a,b, and the ids are joined as they are, without URL
        /// encoding.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/catalogs/{catalogId}/categories/{categoryId}/associate?productIds={string.Join(",", (items ?? new List<CategoryItem>()).Select(i => i.productId))}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string catalogId { get; set; }

        [JsonIgnore]
        public string categoryId { get; set; }

        public List<CategoryItem> items { get; set; }

        public AssociateItems ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public AssociateItems ComCatalogId(string valor)
        {
            catalogId = valor;
            return this;
        }

        public AssociateItems ComCategoryId(string valor)
        {
            categoryId = valor;
            return this;
        }

        public AssociateItems ComListItems(List<CategoryItem> valor)
        {
            items = valor;
            return this;
        }
    }
}
