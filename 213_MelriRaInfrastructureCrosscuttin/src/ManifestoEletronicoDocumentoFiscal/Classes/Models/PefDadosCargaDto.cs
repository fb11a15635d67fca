/*
 * Carries the cargo data of a declaration. The type code and the weight are always written. The
 * nature code and the list of contracting parties are dropped from the JSON when null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    public class PefDadosCargaDto
    {
        [JsonProperty("CodigoTipoCarga")]
        public string CodigoTipoCarga { get; set; } = string.Empty;

        [JsonProperty("CodigoNaturezaCarga", NullValueHandling = NullValueHandling.Ignore)]
        public string? CodigoNaturezaCarga { get; set; }

        [JsonProperty("PesoCarga")]
        public decimal PesoCarga { get; set; }

        /// <summary>
        /// Only null is omitted. An empty list is still written as [].
        /// </summary>
        [JsonProperty("ContratantesCargFrac", NullValueHandling = NullValueHandling.Ignore)]
        public IEnumerable<string>? ContratantesCargFrac { get; set; }
    }
}
