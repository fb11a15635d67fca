/*
 * Holds the export group as five optional text elements. Each property maps one-to-one to its XML
 * element, and any left null is omitted when serialized.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZA01
{
    public class Exporta
    {
        [XmlElement(ElementName = "UFEmbarq")]
        public string UFEmbarq { get; set; }

        [XmlElement(ElementName = "xLocEmbarq")]
        public string xLocEmbarq { get; set; }

        [XmlElement(ElementName = "UFSaidaPais")]
        public string UFSaidaPais { get; set; }

        [XmlElement(ElementName = "xLocExporta")]
        public string xLocExporta { get; set; }

        [XmlElement(ElementName = "xLocDespacho")]
        public string xLocDespacho { get; set; }
    }
}
