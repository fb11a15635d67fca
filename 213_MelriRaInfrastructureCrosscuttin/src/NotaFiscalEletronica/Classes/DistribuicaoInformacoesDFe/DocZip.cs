/*
 * Maps one docZip element of a distribution response: the element text goes to docZip, and the NSU
 * and schema attributes go to the matching properties.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe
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
