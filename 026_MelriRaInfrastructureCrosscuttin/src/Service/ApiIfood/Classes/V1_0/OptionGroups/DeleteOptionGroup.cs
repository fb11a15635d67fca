/*
 * Builds the request that removes one option group. Criar starts an empty instance, and
 * ComMerchantId and ComOptionGroupId each fill one id and return the same object so calls chain.
 * Endpoint joins both ids into the catalog path, after the segment GetVersao returns.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups
{
    /// <summary>
    /// Removes an option group of a merchant.
    /// </summary>
    public class DeleteOptionGroup : RequisicaoIfood
    {
        public static DeleteOptionGroup Criar()
        {
            return new DeleteOptionGroup();
        }

        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/optionGroups/{optionGroupId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string optionGroupId { get; set; }

        public DeleteOptionGroup ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public DeleteOptionGroup ComOptionGroupId(string valor)
        {
            optionGroupId = valor;
            return this;
        }
    }
}
