namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Xml.Serialization;

    /// <summary>
    /// Resposta da Requisição de Manutenção.
    /// </summary>
    public class RespostaManutencao
    {
        /// <summary>
        /// Código da Situação atual do processamento da Operação.
        /// </summary>
        [XmlIgnore]
        public int? SituacaoOperacaoCodigo { get; set; }

        /// <summary>
        /// Código da Situação atual do processamento da Operação.
        /// </summary>
        [XmlElement("SituacaoOperacaoCodigo")]
        public string SituacaoOperacaoCodigoReadOnly
        {
            get
            {
                // Null code yields null, which leaves the element out when serializing.
                return this.SituacaoOperacaoCodigo?.ToString();
            }

            set
            {
                // As in Resposta, a blank or missing code becomes 2 rather than null, so a reply
                // lacking this element still yields a code.
                this.SituacaoOperacaoCodigo = value.IsNullOrWhiteSpace() ? 2 : value.ToInt();
            }
        }

        /// <summary>
        /// Breve Descrição da Situação atual do processamento da Operação.
        /// </summary>
        public string SituacaoOperacaoDescricao { get; set; }

        /// <summary>
        /// Dados do Pacote.
        /// </summary>
        [XmlElement("Arquivo")]
        public Arquivo Arquivo { get; set; }
    }
}
