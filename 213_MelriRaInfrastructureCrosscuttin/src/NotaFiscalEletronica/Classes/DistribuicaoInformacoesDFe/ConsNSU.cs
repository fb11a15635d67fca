/*
 * Carries a single NSU value, which XmlSerializer writes as the NSU element of a consNSU query
 * block.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe
{
    public class ConsNSU
    {
        [XmlElement(ElementName = "NSU")]
        public string NSU { get; set; }
    }
}
