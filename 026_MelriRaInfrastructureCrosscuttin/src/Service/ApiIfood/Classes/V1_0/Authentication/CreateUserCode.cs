using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication
{
    /// <summary>
    /// Asks for a user code: the merchant types it on the marketplace portal to authorize the application. Sent as a form.
    /// </summary>
    public class CreateUserCode : RequisicaoIfood
    {
        public static CreateUserCode Criar()
        {
            return new CreateUserCode();
        }

        [JsonIgnore]
        public override string Endpoint => $"authentication/{GetVersao()}/oauth/userCode";

        public string clientId { get; set; }

        public CreateUserCode ComClientId(string valor)
        {
            clientId = valor;
            return this;
        }

        public override IDictionary<string, string> ObterCamposFormulario() => new Dictionary<string, string> { ["clientId"] = clientId };
    }
}
