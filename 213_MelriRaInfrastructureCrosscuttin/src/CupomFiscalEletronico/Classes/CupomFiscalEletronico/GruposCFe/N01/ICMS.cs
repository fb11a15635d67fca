/*
 * Container for the ICMS subgroups. XmlSerializer writes only the ones that are not null, and
 * Imposto.SetarICMS fills at most one of them per call.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01
{
    public class ICMS
    {
        [System.Xml.Serialization.XmlElement(ElementName = "ICMS00")]
        public ICMS00 Icms00 { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "ICMS40")]
        public ICMS40 Icms40 { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "ICMSSN102")]
        public ICMSSN102 IcmsSN102 { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "ICMSSN900")]
        public ICMSSN900 IcmsSN900 { get; set; }
    }
}
