using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes
{
    /// <summary>
    /// Reads how many slip credits the company has left.
    /// </summary>
    public class ObterCreditos : IApiDePagar
    {
        public static ObterCreditos Criar()
        {
            return new ObterCreditos();
        }

        [JsonIgnore]
        public string Endpoint => "v2/creditos";
    }
}
