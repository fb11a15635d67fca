using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos
{
    using System.Xml.Serialization;
    using System.Globalization;

    /// <summary>
    /// Event detail element; which fields are filled depends on the event type set in InfEventoEnv.
    /// </summary>
    public class DetEventoEnv
    {
        public DetEventoEnv()
        {
            // Versao must be set here because the parameterless constructor is the one
            // XmlSerializer uses when reading.
            this.Versao = 1.00;
        }
        public DetEventoEnv(string correcao)
        {
            this.Versao = 1.00;
            // The correction text is stripped of accents, special characters and extra spaces
            // before being stored, so the text sent can differ from what the caller passed. A null
            // argument will fail here.
            this.xCorrecao = correcao.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNfe().LimparEspacos();
        }

        [XmlIgnore]
        public double Versao { get; set; }

        /// <summary>
        /// Atributo opcional que identifica(pela nova versao da NT 2017_006 esse parametro foi movido para o infEvento) a versao do leiaute do evento, informar 1.00 
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            // Invariant culture with two decimals gives "1.00" on any machine culture, never
            // "1,00".
            get => this.Versao.ToString("F2", CultureInfo.InvariantCulture);

            // Only a decimal point is accepted; a sign, thousands separator or exponent makes the
            // parse throw.
            set => this.Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Descricao do evento, ser?utilizado os dados da tabela abaixo para gerar a tag necessaria.
        ///Codigo do tipo de evento
        ///Descricao do Evento = Carta de Correcao
        ///Observacoes
        ///110110
        ///Carta de Correcao
        ///Vide secao 4.3.1
        /// </summary>
        [XmlElement(ElementName = "descEvento")]
        public string descEvento { get; set; }

        /// <summary>
        /// Quando tpEvento = 110110 (Carta de Correcao), corresponde ?informacao sobre a nova alteracao.
        ///Quando tpevento = 110111 (Cancelamento), corresponde ao motivo do cancelamento apresentado pelo emitente da NF-e.
        /// </summary>
        [XmlElement(ElementName = "xCorrecao")]
        public string xCorrecao { get; set; }

        /// <summary>
        /// Descricao da condicao do uso utilizada somente para CCe e gerada automaticamente pelo sistema:
        ///"A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; III - a data de emissao ou de saida."
        /// </summary>
        [XmlElement(ElementName = "xCondUso")]
        public string xCondUso { get; set; }

        /// <summary>
        /// Codigo do orgao de recepcao do Evento, utilizar a Tabela do IBGE
        /// </summary>
        [XmlElement(ElementName = "cOrgaoAutor")]
        public string cOrgaoAutor { get; set; }

        /// <summary>
        /// Informar do evento 96 (cancelamento por substituicao), indicativo de quem originou este Evento:
        ///     0 – Empresa Emitente (Usar essa opcao nos eventos 110111, 110112);
        ///         1 – Fisco; (Usar essa opcao no evento 110113)
        ///         2 – Empresa beneficiada;
        ///         3 – RFB. (Usar essa opcao no evento 990910)
        ///         4 – Agentes financeiros
        /// </summary>
        [XmlElement(ElementName = "tpAutor")]
        public string tpAutor { get; set; }

        /// <summary>
        /// Identificador da versao do aplicativo que gerou o evento a ser enviado para o Ambiente Nacional
        /// </summary>
        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        /// <summary>
        /// Numero do Protocolo de autorizacao da NF-e a ser cancelada.
        /// O envio para o ExecutarAcaoEvento é GERALMENTE para esse protocolo mesmo, somente para o cancelamento por substituição que o valor de envio é o nProtEvento
        /// </summary>
        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        /// <summary>
        /// Número do Protocolo de registro do evento a ser cancelado.
        /// Para qualquer evento de cancelamento devera ser preenchido com o protocolo de cancelamento, existe somente um evento aonde é necessário enviar o protocolo da autorização, que é o Cancelamento por Substituição
        /// </summary>
        [XmlElement(ElementName = "nProtEvento")]
        public string nProtEvento { get; set; }

        /// <summary>
        /// Informar do evento 110111, (cancelamento), o motivo do cancelamento apresentado pelo emitente da NF-e
        /// </summary>
        [XmlElement(ElementName = "xJust")]
        public string xJust { get; set; }

        /// <summary>
        /// Somente para o tipo de evento igual a 110113 (EPEC), informar a chave de 44 dígitos da NF-e a qual o EPEC se refere.
        /// </summary>
        [XmlElement(ElementName = "chNFeRef")]
        public string chNFeRef { get; set; }

        /// <summary>
        /// Tag solicitada pela Receita Federal, suas informações modificam o evento.
        /// </summary>
        [XmlElement(ElementName = "detPag")]
        public DetPagEnv detPag { get; set; }

        /// <summary>
        /// Same as the one-argument constructor; descEvento and xCondUso are filled later when
        /// InfEventoEnv sets tpEvento.
        /// </summary>
        public static DetEventoEnv Criar(string correcao)
        {
            return new DetEventoEnv(correcao);
        }
    }
}
