/*
 * Holds one access key that XmlSerializer writes as the chNFe element of a consChNFe query block.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe
{
    public class ConsChNFe
    {
        [XmlElement(ElementName = "chNFe")]
        public string ChNFe { get; set; }
    }
}
