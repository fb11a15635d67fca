/*
 * Holds the ultNSU value that XmlSerializer writes as the distNSU block of a distribution request.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe
{
    public class DistNSU
    {
        [XmlElement(ElementName = "ultNSU")]
        public string ultNSU { get; set; }
    }
}
