/*
 * Holds, for one environment, the webservice address for each MDF-e service, read from XML
 * elements named like the properties. ServicoWebMDFe uses it for each state's Homologacao and
 * Producao entries.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Webservices
{
    public class AmbienteMDFe
    {
        [XmlElement("Recepcao")]
        public string Recepcao { get; set; }

        [XmlElement("RecepcaoSinc")]
        public string RecepcaoSinc { get; set; }

        [XmlElement("RetRecepcao")]
        public string RetRecepcao { get; set; }

        [XmlElement("RecepcaoEvento")]
        public string RecepcaoEvento { get; set; }

        [XmlElement("ConsultaProtocolo")]
        public string ConsultaProtocolo { get; set; }

        [XmlElement("StatusServico")]
        public string StatusServico { get; set; }

        [XmlElement("ConsultaNaoEncerrados")]
        public string ConsultaNaoEncerrados { get; set; }
    }
}
