/*
 * Carries one NSU value as text, written as the NSU element inside DistDFeInt's consNSU.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.DistribuicaoInformacoesDFe
{
    public class ConsNSU
    {
        [XmlElement(ElementName = "NSU")]
        public string NSU { get; set; }
    }
}
