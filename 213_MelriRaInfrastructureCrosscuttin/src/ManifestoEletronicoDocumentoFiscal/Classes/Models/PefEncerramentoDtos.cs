/*
 * Builds the JSON request that closes a transport operation and reads the service's reply. The
 * request nests a list of origin–destination legs, each with separate origin and destination place
 * types, and an optional total cargo weight. Almost every optional member is left out of the JSON
 * when null. The reply has the same shape as the cancellation reply, including the success flag
 * computed from its code.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    public sealed class PefEncerramentoRequestDto
    {
        /// <summary>
        /// This property has no null-handling attribute, so a null identifier is written as JSON
        /// null instead of being omitted.
        /// </summary>
        [JsonProperty("CodigoIdentificacaoOperacao")]
        public string CodigoIdentificacaoOperacao { get; set; }

        [JsonProperty("OrigemDestino", NullValueHandling = NullValueHandling.Ignore)]
        public IList<PefEncerramentoOrigemDestinoDto> OrigemDestino { get; set; }

        [JsonProperty("DadosCarga", NullValueHandling = NullValueHandling.Ignore)]
        public PefEncerramentoDadosCargaDto DadosCarga { get; set; }
    }

    public sealed class PefEncerramentoOrigemDestinoDto
    {
        [JsonProperty("Origem", NullValueHandling = NullValueHandling.Ignore)]
        public PefEncerramentoLocalOrigemDto Origem { get; set; }

        [JsonProperty("Destino", NullValueHandling = NullValueHandling.Ignore)]
        public PefEncerramentoLocalDestinoDto Destino { get; set; }

        /// <summary>
        /// Nullable so that null omits the field while 0 is still sent. PefOrigemDestinoDto, by
        /// contrast, drops a distance of 0.
        /// </summary>
        [JsonProperty("DistanciaPercorrida", NullValueHandling = NullValueHandling.Ignore)]
        public int? DistanciaPercorrida { get; set; }

        [JsonProperty("QtdViagens", NullValueHandling = NullValueHandling.Ignore)]
        public int? QtdViagens { get; set; }
    }

    /// <summary>
    /// Origin and destination use separate types whose keys carry an Origem or Destino suffix.
    /// PefLocalDto instead holds both key sets in one class.
    /// </summary>
    public sealed class PefEncerramentoLocalOrigemDto
    {
        [JsonProperty("CodigoMunicipioOrigem", NullValueHandling = NullValueHandling.Ignore)]
        public string CodigoMunicipioOrigem { get; set; }

        [JsonProperty("CepOrigem", NullValueHandling = NullValueHandling.Ignore)]
        public string CepOrigem { get; set; }

        [JsonProperty("LatitudeOrigem", NullValueHandling = NullValueHandling.Ignore)]
        public string LatitudeOrigem { get; set; }

        [JsonProperty("LongitudeOrigem", NullValueHandling = NullValueHandling.Ignore)]
        public string LongitudeOrigem { get; set; }
    }

    public sealed class PefEncerramentoLocalDestinoDto
    {
        [JsonProperty("CodigoMunicipioDestino", NullValueHandling = NullValueHandling.Ignore)]
        public string CodigoMunicipioDestino { get; set; }

        [JsonProperty("CepDestino", NullValueHandling = NullValueHandling.Ignore)]
        public string CepDestino { get; set; }

        [JsonProperty("LatitudeDestino", NullValueHandling = NullValueHandling.Ignore)]
        public string LatitudeDestino { get; set; }

        [JsonProperty("LongitudeDestino", NullValueHandling = NullValueHandling.Ignore)]
        public string LongitudeDestino { get; set; }
    }

    public sealed class PefEncerramentoDadosCargaDto
    {
        /// <summary>
        /// Not nullable, so the weight is always written, 0 included, whenever DadosCarga itself is
        /// set.
        /// </summary>
        [JsonProperty("PesoTotalCarga")]
        public decimal PesoTotalCarga { get; set; }
    }

    /// <summary>
    /// The computed Sucesso is true only when Codigo is exactly "110" or "111". A successful HTTP
    /// call can therefore still carry Sucesso false.
    /// </summary>
    public sealed class PefEncerramentoResponseDto
    {
        [JsonProperty("CodigoIdentificacaoOperacao")]
        public string CodigoIdentificacaoOperacao { get; set; }

        [JsonProperty("DataEncerramento")]
        public string DataEncerramento { get; set; }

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
