/*
 * JSON bodies for declaring a transport operation and reading its answer, serialized with
 * Newtonsoft.Json under the names given in each JsonProperty. The request starts with empty
 * strings, TipoOperacao 1, empty lists and IndContingencia false, and the properties marked
 * NullValueHandling.Ignore drop out while null, so a new request has no null fields. The response
 * offers ObterCiotCompleto to choose an identifier, and PefDeclaracaoPreparadaDto pairs an
 * endpoint address with an already serialized request under snake_case names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models
{
    /// <summary>
    /// DTOs para Declaração de Operação de Transporte (PEF)
    /// Contém os modelos de requisição e resposta para declarar operações de transporte
    /// </summary>
    public sealed class PefDeclaracaoOperacaoTransporteRequestDto
    {
        #region Propriedades - Identificação da Operação

        [JsonProperty("IdOperacaoTransporte")]
        public string IdOperacaoTransporte { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to 1 when not set, and because it is an int it is always sent.
        /// </summary>
        [JsonProperty("TipoOperacao")]
        public int TipoOperacao { get; set; } = 1;

        [JsonProperty("CpfCnpjContratado")]
        public string CpfCnpjContratado { get; set; } = string.Empty;

        [JsonProperty("RNTRCContratado")]
        public string RntrcContratado { get; set; } = string.Empty;

        /// <summary>
        /// A null value here drops the field from the JSON, while the CPF/CNPJ and RNTRC fields
        /// without Ignore send an empty string when left unset.
        /// </summary>
        [JsonProperty("RNTRCContratante", NullValueHandling = NullValueHandling.Ignore)]
        public string RntrcContratante { get; set; }

        [JsonProperty("CpfCnpjContratante")]
        public string CpfCnpjContratante { get; set; } = string.Empty;

        [JsonProperty("CpfCnpjDestinatario", NullValueHandling = NullValueHandling.Ignore)]
        public string CpfCnpjDestinatario { get; set; }

        #endregion

        #region Propriedades - Data e Viagem

        /// <summary>
        /// The dates are plain strings that nothing here checks or formats, so the caller must
        /// supply the format the receiver expects.
        /// </summary>
        [JsonProperty("DataDeclaracao")]
        public string DataDeclaracao { get; set; } = string.Empty;

        [JsonProperty("DataInicioViagem")]
        public string DataInicioViagem { get; set; } = string.Empty;

        [JsonProperty("DataFimViagem")]
        public string DataFimViagem { get; set; } = string.Empty;

        #endregion

        #region Propriedades - Financeiro

        /// <summary>
        /// A decimal with no default, so an unset freight value goes out as 0.
        /// </summary>
        [JsonProperty("ValorFrete")]
        public decimal ValorFrete { get; set; }

        /// <summary>
        /// Starts as an empty list and is sent as []. The attribute does not ask for null to be
        /// skipped, so a null assigned later is sent as null unless the serializer settings say
        /// otherwise.
        /// </summary>
        [JsonProperty("Veiculos")]
        public IEnumerable<PefVeiculoDto> Veiculos { get; set; } = new List<PefVeiculoDto>();

        [JsonProperty("InfPagamento")]
        public IEnumerable<PefInfPagamentoDto> InfPagamento { get; set; } = new List<PefInfPagamentoDto>();

        #endregion

        #region Propriedades - Contingência

        /// <summary>
        /// JustificativaContingencia below is sent only when it is not null, and nothing here ties
        /// it to this flag.
        /// </summary>
        [JsonProperty("IndContingencia")]
        public bool IndContingencia { get; set; } = false;

        [JsonProperty("JustificativaContingencia", NullValueHandling = NullValueHandling.Ignore)]
        public string JustificativaContingencia { get; set; }

        #endregion

        #region Propriedades - Origem/Destino e Detalhes da Carga

        /// <summary>
        /// The last three blocks are optional and disappear from the JSON when null.
        /// </summary>
        [JsonProperty("OrigemDestino", NullValueHandling = NullValueHandling.Ignore)]
        public IEnumerable<PefOrigemDestinoDto> OrigemDestino { get; set; }

        [JsonProperty("DadosCarga", NullValueHandling = NullValueHandling.Ignore)]
        public PefDadosCargaDto DadosCarga { get; set; }

        [JsonProperty("InfIndicadoresOperacionais", NullValueHandling = NullValueHandling.Ignore)]
        public PefIndicadoresOperacionaisDto InfIndicadoresOperacionais { get; set; }

        #endregion
    }

    /// <summary>
    /// Resposta da operação
    /// </summary>
    public class PefDeclaracaoOperacaoTransporteResponseDto
    {
        /// <summary>
        /// ID da operação de transporte
        /// </summary>
        [JsonProperty("IdOperacaoTransporte")]
        public string IdOperacaoTransporte { get; set; }

        /// <summary>
        /// Código de identificação da operação
        /// </summary>
        [JsonProperty("CodigoIdentificacaoOperacao")]
        public string CodigoIdentificacaoOperacao { get; set; }

        /// <summary>
        /// Código verificador da operação
        /// </summary>
        [JsonProperty("CodigoVerificador")]
        public string CodigoVerificador { get; set; }

        /// <summary>
        /// Protocolo da operação
        /// </summary>
        [JsonProperty("Protocolo")]
        public string Protocolo { get; set; }

        /// <summary>
        /// Código de retorno
        /// </summary>
        [JsonProperty("Codigo")]
        public string Codigo { get; set; }

        /// <summary>
        /// Mensagem de retorno
        /// </summary>
        [JsonProperty("Mensagem")]
        public string Mensagem { get; set; }

        /// <summary>
        /// Aviso para o transportador
        /// </summary>
        [JsonProperty("AvisoTransportador")]
        public string AvisoTransportador { get; set; }

        /// <summary>
        /// Obtém o CIOT completo
        /// </summary>
        public string ObterCiotCompleto()
        {
            // Whitespace counts as missing, so an IdOperacaoTransporte of "  " returns
            // CodigoIdentificacaoOperacao, which may itself be null.
            if (string.IsNullOrWhiteSpace(IdOperacaoTransporte))
                return CodigoIdentificacaoOperacao;
            
            return IdOperacaoTransporte;
        }
    }

    /// <summary>
    /// Resultado preparado para Declaração de Operação de Transporte
    /// </summary>
    public class PefDeclaracaoPreparadaDto
    {
        /// <summary>
        /// URL do endpoint ANTT
        /// </summary>
        [JsonProperty("url_antt")]
        public string UrlAntt { get; set; } = string.Empty;

        /// <summary>
        /// Request em JSON
        /// </summary>
        [JsonProperty("request_json")]
        public string RequestJson { get; set; } = string.Empty;
    }
}
