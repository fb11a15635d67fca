/*
 * Holds the refNF reference fields. The int elements are always written, 0 included, while null
 * strings are omitted. AAMM is a plain int, so no leading zeros are added.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01
{
    public class refNF
    {
        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        [XmlElement(ElementName = "AAMM")]
        public int AAMM { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "mod")]
        public string mod { get; set; }

        [XmlElement(ElementName = "serie")]
        public string serie { get; set; }

        [XmlElement(ElementName = "nNF")]
        public int nNF { get; set; }
    }
}
