/*
 * Carries, through chained setters, the full data of an existing product. merchantId and productId
 * build the path, and the rest forms the JSON body. The body fields and setters match
 * CreateProduct's. A property left null is omitted when serialized with
 * ClienteApiJson.ConfiguracaoJson, so this request cannot send an explicit null to clear a value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// Replaces the data of a product of a merchant.
    /// </summary>
    public class EditProduct : RequisicaoIfood
    {
        public static EditProduct Criar()
        {
            return new EditProduct();
        }

        /// <summary>
        /// The path is the same as DeleteProduct's for the same ids; the two classes differ in
        /// their body.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/products/{productId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        /// <summary>
        /// productId is a route value only and is not part of the body.
        /// </summary>
        [JsonIgnore]
        public string productId { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public string externalCode { get; set; }

        public string image { get; set; }

        public string serving { get; set; }

        /// <summary>
        /// The setter stores the caller's sequence without copying it, so the items are read only
        /// when the body is serialized.
        /// </summary>
        public IEnumerable<string> dietaryRestrictions { get; set; }

        public string ean { get; set; }

        public EditProduct ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public EditProduct ComProductId(string valor)
        {
            productId = valor;
            return this;
        }

        public EditProduct ComName(string valor)
        {
            name = valor;
            return this;
        }

        public EditProduct ComDescription(string valor)
        {
            description = valor;
            return this;
        }

        public EditProduct ComExternalCode(string valor)
        {
            externalCode = valor;
            return this;
        }

        public EditProduct ComImage(string valor)
        {
            image = valor;
            return this;
        }

        public EditProduct ComServing(string valor)
        {
            serving = valor;
            return this;
        }

        public EditProduct ComDietaryRestrictions(IEnumerable<string> valor)
        {
            dietaryRestrictions = valor;
            return this;
        }

        public EditProduct ComEan(string valor)
        {
            ean = valor;
            return this;
        }
    }
}
