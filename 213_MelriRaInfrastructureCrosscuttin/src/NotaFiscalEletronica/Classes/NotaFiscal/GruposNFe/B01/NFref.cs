/*
 * Holds one referenced document inside Ide's NFref list. Each property is a different form of
 * reference, and any left null is omitted from the XML, so only the forms that are set appear.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01
{
    public class NFref
    {
        [XmlElement(ElementName = "refNFe")]
        public string refNFe { get; set; }

        [XmlElement(ElementName = "refNFeSig")]
        public string refNFeSig { get; set; }

        [XmlElement(ElementName = "refNF")]
        public refNF refNF { get; set; }

        [XmlElement(ElementName = "refNFP")]
        public refNFP refNFP { get; set; }

        [XmlElement(ElementName = "refCTe")]
        public string refCTe { get; set; }

        [XmlElement(ElementName = "refECF")]
        public refECF refECF { get; set; }
    }
}
