/*
 * Holds the per-key result inside retDownloadNFe: the key, its own cStat and xMotivo, and a
 * procNFe wrapper with the invoice, which is null when the XML has no procNFe element.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DownloadNotaFiscal
{
    public class RetNFe
    {
        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "procNFe")]
        public ProcNFe procNFe { get; set; }
    }
}
