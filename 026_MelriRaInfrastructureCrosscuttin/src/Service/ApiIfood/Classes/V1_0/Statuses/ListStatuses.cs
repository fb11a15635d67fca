using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Statuses
{
    /// <summary>
    /// Reads the operating status of a merchant, one entry per operation.
    /// </summary>
    public class ListStatuses : RequisicaoIfood
    {
        public static ListStatuses Criar()
        {
            return new ListStatuses();
        }

        [JsonIgnore]
        public override string Endpoint => $"merchant/{GetVersao()}/merchants/{merchantId}/status";

        [JsonIgnore]
        public string merchantId { get; set; }

        public ListStatuses ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }
    }
}
