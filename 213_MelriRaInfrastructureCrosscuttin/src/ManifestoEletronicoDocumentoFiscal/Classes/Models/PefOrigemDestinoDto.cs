/*
 * Pairs an origin place and a destination place for one leg of a declaration, together with the
 * distance travelled.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    public class PefOrigemDestinoDto
    {
        [JsonProperty("Origem")]
        public PefLocalDto Origem { get; set; }

        [JsonProperty("Destino")]
        public PefLocalDto Destino { get; set; }

        /// <summary>
        /// Default-value handling omits a distance of 0, so an unset distance never reaches the
        /// JSON.
        /// </summary>
        [JsonProperty("DistanciaPercorrida", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int DistanciaPercorrida { get; set; }
    }
}
