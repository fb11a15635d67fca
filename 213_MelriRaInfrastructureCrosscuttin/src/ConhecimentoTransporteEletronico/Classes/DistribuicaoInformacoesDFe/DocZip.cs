/*
 * One docZip entry of a distribution reply. Its text content lands in docZip, and the NSU and
 * schema attributes are read as strings.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.DistribuicaoInformacoesDFe
{
    public class DocZip
    {
        [XmlText]
        public string docZip { get; set; }

        [XmlAttribute(AttributeName = "NSU")]
        public string NSU { get; set; }

        [XmlAttribute(AttributeName = "schema")]
        public string schema { get; set; }
    }
}
