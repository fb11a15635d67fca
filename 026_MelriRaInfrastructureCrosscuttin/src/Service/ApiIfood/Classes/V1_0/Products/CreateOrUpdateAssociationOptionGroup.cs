/*
 * Builds, through chained setters, a request that links an option group to a product. The three
 * ids only fill the path and are kept out of the JSON body by [JsonIgnore], which leaves min, max
 * and index as the body. Each value has two setters with different names that write the same
 * property, so either name may be used and the last call wins.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// Links an option group to a product with its limits and position, or changes that link.
    /// </summary>
    public class CreateOrUpdateAssociationOptionGroup : RequisicaoIfood
    {
        /// <summary>
        /// Starts the chain with null ids and with min, max and index at 0.
        /// </summary>
        public static CreateOrUpdateAssociationOptionGroup Criar()
        {
            return new CreateOrUpdateAssociationOptionGroup();
        }

        /// <summary>
        /// Every id appears in the path, so any id left unset gives an empty segment. For example,
        /// a null productId yields .../products//optionGroups/g1.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/products/{productId}/optionGroups/{optionGroupId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string productId { get; set; }

        [JsonIgnore]
        public string optionGroupId { get; set; }

        /// <summary>
        /// An int cannot be null, and the serializer settings drop only nulls, so a min that was
        /// never set is sent as 0 rather than left out.
        /// </summary>
        public int min { get; set; }

        public int max { get; set; }

        /// <summary>
        /// The group's position among the product's option groups. It is sent as 0 unless a setter
        /// gives it a value.
        /// </summary>
        public int index { get; set; }

        public CreateOrUpdateAssociationOptionGroup ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        /// <summary>
        /// This is the same as ComMerchantId, and both write merchantId.
        /// </summary>
        public CreateOrUpdateAssociationOptionGroup ComMerchant(string valor)
        {
            merchantId = valor;
            return this;
        }

        public CreateOrUpdateAssociationOptionGroup ComProductId(string valor)
        {
            productId = valor;
            return this;
        }

        /// <summary>
        /// This is the same as ComProductId.
        /// </summary>
        public CreateOrUpdateAssociationOptionGroup ComProduto(string valor)
        {
            productId = valor;
            return this;
        }

        public CreateOrUpdateAssociationOptionGroup ComOptionGroupId(string valor)
        {
            optionGroupId = valor;
            return this;
        }

        /// <summary>
        /// This is the same as ComOptionGroupId.
        /// </summary>
        public CreateOrUpdateAssociationOptionGroup ComOptionGroup(string valor)
        {
            optionGroupId = valor;
            return this;
        }

        public CreateOrUpdateAssociationOptionGroup ComMin(int valor)
        {
            min = valor;
            return this;
        }

        /// <summary>
        /// This is the same as ComMin.
        /// </summary>
        public CreateOrUpdateAssociationOptionGroup ComMinimo(int valor)
        {
            min = valor;
            return this;
        }

        public CreateOrUpdateAssociationOptionGroup ComMax(int valor)
        {
            max = valor;
            return this;
        }

        /// <summary>
        /// This is the same as ComMax.
        /// </summary>
        public CreateOrUpdateAssociationOptionGroup ComMaximo(int valor)
        {
            max = valor;
            return this;
        }

        public CreateOrUpdateAssociationOptionGroup ComIndex(int valor)
        {
            index = valor;
            return this;
        }

        /// <summary>
        /// This is the same as ComIndex.
        /// </summary>
        public CreateOrUpdateAssociationOptionGroup ComOrdem(int valor)
        {
            index = valor;
            return this;
        }
    }
}
