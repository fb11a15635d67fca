/*
 * Carries the ultNSU value as plain text for DistDFeInt's distNSU element.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.DistribuicaoInformacoesDFe
{
    public class DistNSU
    {
        [XmlElement(ElementName = "ultNSU")]
        public string ultNSU { get; set; }
    }
}
