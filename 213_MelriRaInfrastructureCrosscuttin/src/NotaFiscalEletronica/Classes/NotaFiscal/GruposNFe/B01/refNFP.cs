/*
 * Same layout as refNF, plus CPF and IE strings. XmlSerializer writes elements in declaration
 * order, so CNPJ, CPF and IE appear in that order, with null ones omitted. cUF, AAMM and nNF are
 * always written.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01
{
    public class refNFP
    {
        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        [XmlElement(ElementName = "AAMM")]
        public int AAMM { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        [XmlElement(ElementName = "IE")]
        public string IE { get; set; }

        [XmlElement(ElementName = "mod")]
        public string mod { get; set; }

        [XmlElement(ElementName = "serie")]
        public string serie { get; set; }

        [XmlElement(ElementName = "nNF")]
        public int nNF { get; set; }
    }
}
