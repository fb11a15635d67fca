using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Events
{
    /// <summary>
    /// Acknowledges one polled event by its id; a list of them is sent in one request.
    /// </summary>
    public class CreateAcknowledgment : RequisicaoIfood
    {
        public static CreateAcknowledgment Criar()
        {
            return new CreateAcknowledgment();
        }

        [JsonIgnore]
        public override string Endpoint => $"order/{GetVersao()}/events/acknowledgment";

        public string id { get; set; }

        public CreateAcknowledgment Comid(string valor)
        {
            id = valor;
            return this;
        }
    }
}
