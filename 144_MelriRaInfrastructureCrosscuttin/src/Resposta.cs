namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;
    using System.Globalization;
    using System.Xml.Serialization;

    /// <summary>
    /// Resposta da Requisição.
    /// </summary>
    public class Resposta
    {
        /// <summary>
        /// Número do recibo do processamento de envio do arquivo.
        /// </summary>
        public string Recibo { get; set; }

        /// <summary>
        /// Tipo do Recibo.
        /// </summary>
        public string Tipo { get; set; }

        /// <summary>
        /// Data de referência do Recibo.
        /// </summary>
        [XmlIgnore]
        public DateTime? DataReferencia { get; set; }

        /// <summary>
        /// Data de referência do Recibo.
        /// </summary>
        [XmlElement(ElementName = "DataReferencia")]
        public string DataReferenciaReadOnly
        {
            get
            {
                // Written as yyyy-MM-dd with no time part; a null date gives null, so the element
                // is left out on serialization.
                return this.DataReferencia?.ToString("yyyy-MM-dd");
            }

            set
            {
                // Blank text, or text not exactly in yyyy-MM-dd form, leaves the date null instead
                // of throwing, so a malformed date in a reply never aborts deserialization.
                this.DataReferencia = value.IsNullOrWhiteSpace()
                    ? (DateTime?)null
                    : DateTime.TryParseExact(
                        value,
                        "yyyy-MM-dd",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out DateTime data)
                            ? data
                            : (DateTime?)null;
            }
        }

        /// <summary>
        /// Código da Situação atual do processamento
        /// 1 = Pendente
        /// 2 = Concluído.
        /// </summary>
        [XmlIgnore]
        public int? SituacaoProcessamentoCodigo { get; set; }

        /// <summary>
        /// Código da Situação atual do processamento
        /// 1 = Pendente
        /// 2 = Concluído.
        /// </summary>
        [XmlElement("SituacaoProcessamentoCodigo")]
        public string SituacaoProcessamentoCodigoReadOnly
        {
            get
            {
                // Null code gives null, so the element is omitted when writing.
                return this.SituacaoProcessamentoCodigo?.ToString();
            }

            set
            {
                // A blank or missing element yields 2 (Concluído, per the summary), not null, so
                // absence reads as finished. Non-blank text goes through ToInt.
                this.SituacaoProcessamentoCodigo = value.IsNullOrWhiteSpace() ? 2 : value.ToInt();
            }
        }

        /// <summary>
        /// Breve Descrição da Situação atual do processamento
        /// Ex: Pendente ou Concluído.
        /// </summary>
        public string SituacaoProcessamentoDescricao { get; set; }

        /// <summary>
        /// Mensagem Adicional sobre a situação do processamento.
        /// </summary>
        public string Mensagem { get; set; }
    }
}
