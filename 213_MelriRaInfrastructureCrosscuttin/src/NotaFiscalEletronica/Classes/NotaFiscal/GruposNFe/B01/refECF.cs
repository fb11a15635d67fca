/*
 * Holds the mod, nECF and nCOO elements of a refECF reference. The two int elements are always
 * written, 0 included, while mod is left out when null.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01
{
    public class refECF
    {
        [XmlElement(ElementName = "mod")]
        public string mod { get; set; }

        [XmlElement(ElementName = "nECF")]
        public int nECF { get; set; }

        [XmlElement(ElementName = "nCOO")]
        public int nCOO { get; set; }
    }
}
