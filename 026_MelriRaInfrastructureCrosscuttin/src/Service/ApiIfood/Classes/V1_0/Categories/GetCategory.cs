/*
 * Builds a read of one category. All three ids are Json-ignored and only fill the path, so none of
 * this class's own members serialize.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// Reads one category of a catalog.
    /// </summary>
    public class GetCategory : RequisicaoIfood
    {
        public static GetCategory Criar()
        {
            return new GetCategory();
        }

        /// <summary>
        /// Unlike EditCategory, there is no fallback here, so a null id leaves the path ending in
        /// categories/.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/catalogs/{catalogId}/categories/{id}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string catalogId { get; set; }

        [JsonIgnore]
        public string id { get; set; }

        public GetCategory ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public GetCategory ComCatalogId(string valor)
        {
            catalogId = valor;
            return this;
        }

        public GetCategory ComId(string valor)
        {
            id = valor;
            return this;
        }
    }
}
