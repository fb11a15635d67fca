/*
 * Groups four alternative child elements. XmlSerializer writes only the ones that are not null, so
 * callers choose what appears by which properties they set.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01
{
    public class COFINS
    {
        [XmlElement(ElementName = "COFINSAliq")]
        public COFINSAliq COFINSAliq { get; set; }

        [XmlElement(ElementName = "COFINSQtde")]
        public COFINSQtde COFINSQtde { get; set; }

        [XmlElement(ElementName = "COFINSNT")]
        public COFINSNT COFINSNT { get; set; }

        [XmlElement(ElementName = "COFINSOutr")]
        public COFINSOutr COFINSOutr { get; set; }
    }
}
