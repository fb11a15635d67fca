/*
 * Holds three yes/no operational indicators of a declaration. As plain bools, each is always
 * written and is false when unset.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    public class PefIndicadoresOperacionaisDto
    {
        [JsonProperty("IndAltoDesempenho")]
        public bool IndAltoDesempenho { get; set; }

        [JsonProperty("IndRetornoVazio")]
        public bool IndRetornoVazio { get; set; }

        [JsonProperty("ComposicaoVeicular")]
        public bool ComposicaoVeicular { get; set; }
    }
}
