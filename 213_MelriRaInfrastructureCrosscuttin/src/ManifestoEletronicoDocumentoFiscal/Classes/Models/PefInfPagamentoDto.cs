/*
 * Describes one payment entry of a declaration: payment type, receiving account or Pix data,
 * credited tax id, payment indicator and optional instalment details. Optional members are left
 * out of the JSON when null.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    public class PefInfPagamentoDto
    {
        /// <summary>
        /// An int with no omission rule, so an unset type goes out as 0. IndPagamento behaves the
        /// same way.
        /// </summary>
        [JsonProperty("TipoPagamento")]
        public int TipoPagamento { get; set; }

        [JsonProperty("CodigoInstituicaoFinanceira", NullValueHandling = NullValueHandling.Ignore)]
        public string? CodigoInstituicaoFinanceira { get; set; }

        [JsonProperty("NumeroAgencia", NullValueHandling = NullValueHandling.Ignore)]
        public string? NumeroAgencia { get; set; }

        [JsonProperty("NumeroConta", NullValueHandling = NullValueHandling.Ignore)]
        public string? NumeroConta { get; set; }

        [JsonProperty("ChavePix", NullValueHandling = NullValueHandling.Ignore)]
        public string? ChavePix { get; set; }

        [JsonProperty("CodigoPagamento", NullValueHandling = NullValueHandling.Ignore)]
        public string? CodigoPagamento { get; set; }

        [JsonProperty("IdentificadorPix", NullValueHandling = NullValueHandling.Ignore)]
        public string? IdentificadorPix { get; set; }

        /// <summary>
        /// Starts as an empty string, so an unset value is sent as "" rather than omitted.
        /// </summary>
        [JsonProperty("CpfCnpjCreditado")]
        public string CpfCnpjCreditado { get; set; } = string.Empty;

        [JsonProperty("IndPagamento")]
        public int IndPagamento { get; set; }

        /// <summary>
        /// Instalment number, due date and value are each omitted only when null. An empty
        /// DataVencimento string is still written.
        /// </summary>
        [JsonProperty("NumeroParcela", NullValueHandling = NullValueHandling.Ignore)]
        public int? NumeroParcela { get; set; }

        [JsonProperty("DataVencimento", NullValueHandling = NullValueHandling.Ignore)]
        public string? DataVencimento { get; set; }

        [JsonProperty("ValorParcela", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? ValorParcela { get; set; }
    }
}
