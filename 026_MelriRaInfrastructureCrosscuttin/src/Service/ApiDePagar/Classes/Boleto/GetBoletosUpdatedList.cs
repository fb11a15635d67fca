using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// Reads the slips whose status changed and were not yet confirmed as synchronized.
    /// </summary>
    public class GetBoletosUpdatedList : IApiDePagar
    {
        public static GetBoletosUpdatedList Criar()
        {
            return new GetBoletosUpdatedList();
        }

        [JsonIgnore]
        public string Endpoint => "v2/boletos/atualizados";
    }
}
