/*
 * Collects repeated docZip elements; XmlElement on a list maps them as bare siblings, with no
 * wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe
{
    public class LoteDistDFeInt
    {
        [XmlElement(ElementName = "docZip")]
        public List<DocZip> docZip { get; set; }
    }
}
