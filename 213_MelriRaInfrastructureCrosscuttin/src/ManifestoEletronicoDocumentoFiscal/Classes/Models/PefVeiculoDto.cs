/*
 * Describes one vehicle of a declaration. The registration code is omitted when null. Plate and
 * axle count are sent as strings and are empty when unset.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    public class PefVeiculoDto
    {
        /// <summary>
        /// The JSON key keeps its upper-case spelling, which differs from the C# property name.
        /// </summary>
        [JsonProperty("RNTRCVeiculo", NullValueHandling = NullValueHandling.Ignore)]
        public string? RntrcVeiculo { get; set; }

        [JsonProperty("Placa")]
        public string Placa { get; set; } = string.Empty;

        [JsonProperty("NumeroEixos")]
        public string NumeroEixos { get; set; } = string.Empty;
    }
}
