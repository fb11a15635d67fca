/*
 * XML-serialization model of a web service address table. The ServicoWebCTe root holds one UFCTe
 * per state, each with CodigoIBGE, Nome and Sigla attributes and a Homologacao and a Producao
 * element. Both of those are AmbienteCTe, holding one address string per service as child
 * elements.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Webservices
{
    /// <summary>
    /// Each property maps to a child element of the same name; a missing element leaves its
    /// property null after deserialization.
    /// </summary>
    public class AmbienteCTe
    {
        [XmlElement("Recepcao")]
        public string Recepcao { get; set; }

        [XmlElement("RetRecepcao")]
        public string RetRecepcao { get; set; }

        [XmlElement("ConsultaProtocolo")]
        public string ConsultaProtocolo { get; set; }

        [XmlElement("StatusServico")]
        public string StatusServico { get; set; }

        [XmlElement("RecepcaoEvento")]
        public string RecepcaoEvento { get; set; }

        [XmlElement("RecepcaoOS")]
        public string RecepcaoOS { get; set; }

        [XmlElement("UrlQRCode")]
        public string UrlQRCode { get; set; }

        [XmlElement("CteDistribuicaoDFe")]
        public string CteDistribuicaoDFe { get; set; }
    }

    [Serializable]
    [XmlRoot(ElementName = "ServicoWebCTe")]
    public class ServicoWebCTe
    {
        /// <summary>
        /// XmlElement rather than XmlArray means the UFCTe elements sit directly under the root
        /// with no wrapping list element.
        /// </summary>
        [XmlElement("UFCTe")]
        public System.Collections.Generic.List<UFCTe> UFs { get; set; }


    }

    public class UFCTe
    {
        /// <summary>
        /// Read from attributes of the UFCTe element; CodigoIBGE must parse as an int or
        /// deserialization fails.
        /// </summary>
        [XmlAttribute(AttributeName = "CodigoIBGE")]
        public int CodigoIBGE { get; set; }

        [XmlAttribute(AttributeName = "Nome")]
        public string Nome { get; set; }

        [XmlAttribute(AttributeName = "Sigla")]
        public string Sigla { get; set; }

        [XmlElement("Homologacao")]
        public AmbienteCTe Homologacao { get; set; }

        [XmlElement("Producao")]
        public AmbienteCTe Producao { get; set; }
    }
}
