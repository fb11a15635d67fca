/*
 * Holds the place data for one end of a route leg. Both the origin-suffixed and
 * destination-suffixed keys live in this single class. Every member is omitted from the JSON when
 * null, so only the filled keys are sent.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    public class PefLocalDto
    {
        /// <summary>
        /// Because both key sets share one type, any instance can be placed under Origem or Destino
        /// in PefOrigemDestinoDto. Which keys get filled is decided by whoever builds it.
        /// </summary>
        [JsonProperty("CodigoMunicipioOrigem", NullValueHandling = NullValueHandling.Ignore)]
        public string? CodigoMunicipioOrigem { get; set; }

        [JsonProperty("CepOrigem", NullValueHandling = NullValueHandling.Ignore)]
        public string? CepOrigem { get; set; }

        /// <summary>
        /// Coordinates are strings and are written exactly as given, with no numeric formatting
        /// applied.
        /// </summary>
        [JsonProperty("LatitudeOrigem", NullValueHandling = NullValueHandling.Ignore)]
        public string? LatitudeOrigem { get; set; }

        [JsonProperty("LongitudeOrigem", NullValueHandling = NullValueHandling.Ignore)]
        public string? LongitudeOrigem { get; set; }

        [JsonProperty("CodigoMunicipioDestino", NullValueHandling = NullValueHandling.Ignore)]
        public string? CodigoMunicipioDestino { get; set; }

        [JsonProperty("CepDestino", NullValueHandling = NullValueHandling.Ignore)]
        public string? CepDestino { get; set; }

        [JsonProperty("LatitudeDestino", NullValueHandling = NullValueHandling.Ignore)]
        public string? LatitudeDestino { get; set; }

        [JsonProperty("LongitudeDestino", NullValueHandling = NullValueHandling.Ignore)]
        public string? LongitudeDestino { get; set; }
    }
}
