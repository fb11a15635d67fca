/*
 * Builds the request that reads a merchant's option groups. Criar starts an instance,
 * ComMerchantId sets the id and returns the same object, and Endpoint puts that id in the catalog
 * path.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups
{
    /// <summary>
    /// Reads the option groups of a merchant, with their options.
    /// </summary>
    public class ListOptionGroups : RequisicaoIfood
    {
        public static ListOptionGroups Criar()
        {
            return new ListOptionGroups();
        }

        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/optionGroups";

        [JsonIgnore]
        public string merchantId { get; set; }

        public ListOptionGroups ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }
    }
}
