/*
 * Builds the read of every category in one catalog. Both ids are Json-ignored and only fill the
 * path, so merchant and catalog must be set before Endpoint is read, or their segments come out
 * empty.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// Reads the categories of a catalog, with their items.
    /// </summary>
    public class ListCategories : RequisicaoIfood
    {
        public static ListCategories Criar()
        {
            return new ListCategories();
        }

        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/catalogs/{catalogId}/categories";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string catalogId { get; set; }

        public ListCategories ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        /// <summary>
        /// ComMerchant and ComMerchantId write the same field, as do ComCatalogo and ComCatalogId,
        /// so whichever call runs last wins.
        /// </summary>
        public ListCategories ComMerchant(string valor)
        {
            merchantId = valor;
            return this;
        }

        public ListCategories ComCatalogId(string valor)
        {
            catalogId = valor;
            return this;
        }

        public ListCategories ComCatalogo(string valor)
        {
            catalogId = valor;
            return this;
        }
    }
}
