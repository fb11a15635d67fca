/*
 * Builds the request that closes a merchant for a period. Criar starts a chain in which each Com
 * method sets one value and returns the same object. merchantId is JsonIgnore, so it only fills
 * the path, while description, start and end go into the JSON under those names.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Interruptions
{
    /// <summary>
    /// Closes a merchant between two moments (ISO 8601 text), with a description.
    /// </summary>
    public class CreateInterruption : RequisicaoIfood
    {
        public static CreateInterruption Criar()
        {
            return new CreateInterruption();
        }

        /// <summary>
        /// The path is built anew on each read, so merchantId must be set first. A null id leaves
        /// an empty segment: merchants//interruptions.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"merchant/{GetVersao()}/merchants/{merchantId}/interruptions";

        [JsonIgnore]
        public string merchantId { get; set; }

        public string description { get; set; }

        public string start { get; set; }

        public string end { get; set; }

        public CreateInterruption CommerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public CreateInterruption ComDescription(string valor)
        {
            description = valor;
            return this;
        }

        public CreateInterruption ComStart(string valor)
        {
            start = valor;
            return this;
        }

        public CreateInterruption ComEnd(string valor)
        {
            end = valor;
            return this;
        }
    }
}
