/*
 * Builds a request that changes one category. The merchant, catalog and category ids only fill the
 * path, and name, externalCode, status, index and id go in the body. The category in the path may
 * come from either the path-only categoryId or the body id.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// Changes a category of a catalog (name, code, position, status).
    /// </summary>
    public class EditCategory : RequisicaoIfood
    {
        public static EditCategory Criar()
        {
            return new EditCategory();
        }

        /// <summary>
        /// The path uses categoryId when it is not null and otherwise falls back to id. With
        /// categoryId null and id "abc", the path ends in categories/abc. An empty categoryId is
        /// still used as it is, which leaves the last segment empty.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/catalogs/{catalogId}/categories/{categoryId ?? id}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string catalogId { get; set; }

        [JsonIgnore]
        public string categoryId { get; set; }

        /// <summary>
        /// id is serialized and has no Com setter; ComCategoryId sets only the path-only
        /// categoryId.
        /// </summary>
        public string id { get; set; }

        public string name { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        /// <summary>
        /// An unset index is sent as 0.
        /// </summary>
        public int index { get; set; }

        public EditCategory ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public EditCategory ComCatalogId(string valor)
        {
            catalogId = valor;
            return this;
        }

        public EditCategory ComCategoryId(string valor)
        {
            categoryId = valor;
            return this;
        }

        public EditCategory ComName(string valor)
        {
            name = valor;
            return this;
        }

        public EditCategory ComExternalCode(string valor)
        {
            externalCode = valor;
            return this;
        }

        public EditCategory ComStatus(string valor)
        {
            status = valor;
            return this;
        }

        public EditCategory ComIndex(int valor)
        {
            index = valor;
            return this;
        }
    }
}
