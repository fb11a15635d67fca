/*
 * Holds one detail note: xCampoDet is written as an XML attribute and xTextoDet as a child
 * element, both starting as empty strings rather than null.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.I01
{
    public class ObsFiscoDet
    {
        [System.Xml.Serialization.XmlAttribute(AttributeName = "xCampoDet")]
        public string xCampoDet { get; set; } = string.Empty;

        [System.Xml.Serialization.XmlElement(ElementName = "xTextoDet")]
        public string xTextoDet { get; set; } = string.Empty;
    }
}
