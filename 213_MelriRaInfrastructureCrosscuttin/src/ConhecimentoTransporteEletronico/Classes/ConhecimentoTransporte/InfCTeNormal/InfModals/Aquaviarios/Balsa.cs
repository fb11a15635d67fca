/*
 * Holds one barge name for waterway transport, serialized as xBalsa.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Aquaviarios
{
    public class Balsa
    {
        [XmlElement(ElementName = "xBalsa")]
        public string xBalsa { get; set; }
    }
}
