/*
 * Builds the request that adds a product to an option group. Criar starts an instance, and each
 * Com method sets one value and returns the same object so calls chain. Endpoint puts the
 * merchant, group and product ids in the path. Those three ids are marked JsonIgnore, so only
 * optionId, status, price, externalCode and index go into the JSON.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options
{
    /// <summary>
    /// Adds a product as an option of an option group, with its price, status, code and position.
    /// </summary>
    public class CreateOption : RequisicaoIfood
    {
        public static CreateOption Criar()
        {
            return new CreateOption();
        }

        /// <summary>
        /// A null id leaves an empty path segment, for example merchants//optionGroups, because
        /// interpolation writes null as nothing.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/optionGroups/{optionGroupId}/products/{productId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string optionGroupId { get; set; }

        [JsonIgnore]
        public string productId { get; set; }

        public string optionId { get; set; }

        public string status { get; set; }

        public Price price { get; set; }

        public string externalCode { get; set; }

        public int index { get; set; }

        public CreateOption ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public CreateOption ComOptionGroupId(string valor)
        {
            optionGroupId = valor;
            return this;
        }

        public CreateOption ComProductId(string valor)
        {
            productId = valor;
            return this;
        }

        public CreateOption ComStatus(string valor)
        {
            status = valor;
            return this;
        }

        public CreateOption ComPrice(Price valor)
        {
            price = valor;
            return this;
        }

        public CreateOption ComExternalCode(string valor)
        {
            externalCode = valor;
            return this;
        }

        /// <summary>
        /// index is an int, so a request built without ComIndex sends 0.
        /// </summary>
        public CreateOption ComIndex(int valor)
        {
            index = valor;
            return this;
        }
    }
}
