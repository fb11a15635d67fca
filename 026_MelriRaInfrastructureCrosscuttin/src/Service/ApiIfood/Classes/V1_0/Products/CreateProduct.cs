/*
 * Collects, through chained setters, the data of a new product for a merchant. merchantId only
 * builds the path. The other properties form the JSON body, and any that are left null are omitted
 * when it is serialized with ClienteApiJson.ConfiguracaoJson.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// Creates a product of a merchant.
    /// </summary>
    public class CreateProduct : RequisicaoIfood
    {
        public static CreateProduct Criar()
        {
            return new CreateProduct();
        }

        /// <summary>
        /// The version segment comes from GetVersao, which is v1.0 unless overridden. For example,
        /// merchantId m1 gives catalog/v1.0/merchants/m1/products.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/products";

        [JsonIgnore]
        public string merchantId { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public string externalCode { get; set; }

        public string image { get; set; }

        public string serving { get; set; }

        /// <summary>
        /// The setter keeps the caller's sequence itself, not a copy, so its items are read only
        /// when the body is serialized.
        /// </summary>
        public IEnumerable<string> dietaryRestrictions { get; set; }

        public string ean { get; set; }

        /// <summary>
        /// This is the only route value, and it never reaches the body.
        /// </summary>
        public CreateProduct ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public CreateProduct ComName(string valor)
        {
            name = valor;
            return this;
        }

        public CreateProduct ComDescription(string valor)
        {
            description = valor;
            return this;
        }

        public CreateProduct ComExternalCode(string valor)
        {
            externalCode = valor;
            return this;
        }

        public CreateProduct ComImage(string valor)
        {
            image = valor;
            return this;
        }

        public CreateProduct ComServing(string valor)
        {
            serving = valor;
            return this;
        }

        public CreateProduct ComDietaryRestrictions(IEnumerable<string> valor)
        {
            dietaryRestrictions = valor;
            return this;
        }

        public CreateProduct ComEan(string valor)
        {
            ean = valor;
            return this;
        }
    }
}
