/*
 * Holds the JSON body sent to cancel a declared transport operation and the JSON reply read back
 * from the service.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    public sealed class PefCancelamentoRequestDto
    {
        [JsonProperty("CodigoIdentificacaoOperacao")]
        public string CodigoIdentificacaoOperacao { get; set; }

        /// <summary>
        /// This property has no null-handling attribute, so under the client's settings a null
        /// reason is sent as JSON null rather than left out.
        /// </summary>
        [JsonProperty("MotivoCancelamento")]
        public string MotivoCancelamento { get; set; }
    }

    /// <summary>
    /// Sucesso is true only when Codigo is exactly "110" or "111". A null code, any other code, or
    /// a padded value such as " 110" gives false.
    /// </summary>
    public sealed class PefCancelamentoResponseDto
    {
        [JsonProperty("CodigoIdentificacaoOperacao")]
        public string CodigoIdentificacaoOperacao { get; set; }

        [JsonProperty("DataCancelamento")]
        public string DataCancelamento { get; set; }

        [JsonProperty("Protocolo")]
        public string Protocolo { get; set; }

        [JsonProperty("Codigo")]
        public string Codigo { get; set; }

        [JsonProperty("Mensagem")]
        public string Mensagem { get; set; }

        // Nao e campo no JSON — calculado a partir do Codigo.
        public bool Sucesso => Codigo == "110" || Codigo == "111";
    }
}
