/*
 * Describes a stock report as an XML document. Estoque is the XML root and holds a MensagemEstoque
 * message, which carries the DadoEstoque, plus an optional XML digital signature. It overrides the
 * file name, folder and message text members of EnvioFisco with values fixed for stock.
 * SetarSignature and SetarNumeroCredenciamento fill in the signature and accreditation number
 * after construction, and ToText turns the whole object into XML text through HelperXml.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioEstoque
{
    [Serializable]
    [XmlRoot("Estoque")]
    public class Estoque : EnvioFisco<Estoque>
    {
        public Estoque()
        {
            Versao = 1.0;
            // Mensagem creates its DadoEstoque, which Arquivo reads through.
            Mensagem = new MensagemEstoque();
        }

        public MensagemEstoque Mensagem { get; set; }

        /// <summary>
        /// Placed in the W3C XML Signature namespace. It stays null until SetarSignature receives
        /// non-blank XML, and while null the serializer writes no element for it.
        /// </summary>
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        [XmlIgnore]
        public override string Arquivo
        {
            get
            {
                // The name uses the month after the reference date, formatted yyyyMM. A reference
                // date in December gives January of the following year, because AddMonths rolls
                // the year over.
                return Mensagem.DadoEstoque.DataReferencia.AddMonths(1).ToString("yyyyMM") + "_Estoque.xml";
            }
        }

        [XmlIgnore]
        public override string Diretorio
        {
            get
            {
                return "XmlPafEcfEstoque";
            }
        }

        [XmlIgnore]
        public override string DiretorioBackup
        {
            get
            {
                return "XmlPafEcfEstoqueBackup";
            }
        }

        [XmlIgnore]
        public override string DiretorioRecibo
        {
            get
            {
                return "Recibos dos Arquivos com Informações do Estoque do Estabelecimento";
            }
        }

        [XmlIgnore]
        public override string DiretorioReciboBackup
        {
            get
            {
                return "XmlPafEcfEstoqueReciboBackup";
            }
        }

        [XmlIgnore]
        public override string MensagemTransmissao
        {
            get
            {
                return "DO ESTOQUE DO ESTABELECIMENTO";
            }
        }

        [XmlIgnore]
        public override string MensagemComando
        {
            get
            {
                return "ESTOQUE";
            }
        }

        public override void SetarSignature(string xmlSignature)
        {
            // Blank input leaves any existing signature untouched; otherwise the text is
            // deserialized into a signature object and cast.
            if (!string.IsNullOrWhiteSpace(xmlSignature))
            {
                Signature = (signature)HelperXml.StringXmlToObject(xmlSignature, typeof(signature));
            }
        }

        public override string ToText()
        {
            return HelperXml.GerarArquivo(this);
        }

        public override void SetarNumeroCredenciamento(long numeroCredenciamento)
        {
            // Zero or negative numbers are ignored, so a value already set is not overwritten.
            if (numeroCredenciamento > 0)
            {
                Mensagem.PafEcf.NumeroCredenciamento = numeroCredenciamento;
            }
        }
    }

    /// <summary>
    /// Message body of the stock report. Its constructor creates the DadoEstoque, so the property
    /// is not null right after construction, and it is written under the DadosEstoque element.
    /// </summary>
    public class MensagemEstoque : Mensagem
    {
        public MensagemEstoque()
        {
            DadoEstoque = new DadoEstoque();
        }

        [XmlElement("DadosEstoque")]
        public DadoEstoque DadoEstoque { get; set; }
    }
}
