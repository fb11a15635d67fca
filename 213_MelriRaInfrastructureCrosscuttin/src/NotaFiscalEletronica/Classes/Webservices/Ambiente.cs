/*
 * Holds, for one environment of one UF, one address string per web service plus the QR code and
 * access key lookup URLs. Each property maps to an element of the same name. An element missing
 * from the XML leaves its property null.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Webservices
{
    public class Ambiente
    {
        [XmlElement("Inutilizacao")]
        public string Inutilizacao { get; set; }

        [XmlElement("Consulta")]
        public string Consulta { get; set; }

        [XmlElement("StatusServico")]
        public string StatusServico { get; set; }

        [XmlElement("RecepcaoEvento")]
        public string RecepcaoEvento { get; set; }

        [XmlElement("DistribuicaoDFe")]
        public string DistribuicaoDFe { get; set; }

        [XmlElement("ManifestacaoDestinatario")]
        public string ManifestacaoDestinatario { get; set; }

        [XmlElement("Autorizacao")]
        public string Autorizacao { get; set; }

        [XmlElement("RetAutorizacao")]
        public string RetAutorizacao { get; set; }

        [XmlElement("UrlQRCode")]
        public string UrlQRCode { get; set; }

        [XmlElement("UrlConsultaChaveAcesso")]
        public string UrlConsultaChaveAcesso { get; set; }
    }
}
