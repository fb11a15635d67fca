/*
 * Builds the request that lists a merchant's catalogs. The merchant id is Json-ignored and only
 * fills the path, so a null id leaves an empty segment between merchants and catalogs.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs
{
    /// <summary>
    /// Reads the catalogs of a merchant.
    /// </summary>
    public class ListCatalogs : RequisicaoIfood
    {
        public static ListCatalogs Criar()
        {
            return new ListCatalogs();
        }

        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/catalogs";

        [JsonIgnore]
        public string merchantId { get; set; }

        public ListCatalogs ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }
    }
}
