/*
 * Pairs an always-written integer nDraw with an optional exportInd group, which is left out when
 * null.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01
{
    public class detExport
    {
        [XmlElement(ElementName = "nDraw")]
        public int nDraw { get; set; }

        [XmlElement(ElementName = "exportInd")]
        public exportInd exportInd { get; set; }
    }
}
