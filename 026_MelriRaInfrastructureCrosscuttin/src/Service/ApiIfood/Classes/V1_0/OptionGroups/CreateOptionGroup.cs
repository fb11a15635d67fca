/*
 * Builds the request that creates an option group of a merchant. merchantId only fills the path,
 * while name and index are serialized as the body. Criar starts the chain, and each Com method
 * sets one value.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups
{
    /// <summary>
    /// Creates an option group of a merchant.
    /// </summary>
    public class CreateOptionGroup : RequisicaoIfood
    {
        public static CreateOptionGroup Criar()
        {
            return new CreateOptionGroup();
        }

        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/optionGroups";

        [JsonIgnore]
        public string merchantId { get; set; }

        public string name { get; set; }

        /// <summary>
        /// Serialized as 0 unless ComIndex sets it.
        /// </summary>
        public int index { get; set; }

        public CreateOptionGroup ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public CreateOptionGroup ComName(string valor)
        {
            name = valor;
            return this;
        }

        public CreateOptionGroup ComIndex(int valor)
        {
            index = valor;
            return this;
        }
    }
}
