/*
 * Builds a create-category request. Criar starts it and the Com setters fill it in. merchantId and
 * catalogId only shape the path, while the other fields form the JSON body. If either id is left
 * null, the path gets an empty segment, because null interpolates as empty text.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// Creates a category in a catalog.
    /// </summary>
    public class CreateCategory : RequisicaoIfood
    {
        public static CreateCategory Criar()
        {
            return new CreateCategory();
        }

        /// <summary>
        /// Both ids are Json-ignored, so they appear in the path but not in the body.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/catalogs/{catalogId}/categories";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string catalogId { get; set; }

        public string name { get; set; }

        /// <summary>
        /// description has no Com setter, so it must be set directly.
        /// </summary>
        public string description { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        public string template { get; set; }

        /// <summary>
        /// index is an int, so an unset index is sent as 0 rather than left out.
        /// </summary>
        public int index { get; set; }

        public CreateCategory ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public CreateCategory ComCatalogId(string valor)
        {
            catalogId = valor;
            return this;
        }

        public CreateCategory ComName(string valor)
        {
            name = valor;
            return this;
        }

        public CreateCategory ComExternalCode(string valor)
        {
            externalCode = valor;
            return this;
        }

        public CreateCategory ComStatus(string valor)
        {
            status = valor;
            return this;
        }

        public CreateCategory ComTemplate(string valor)
        {
            template = valor;
            return this;
        }

        public CreateCategory ComIndex(int valor)
        {
            index = valor;
            return this;
        }
    }
}
