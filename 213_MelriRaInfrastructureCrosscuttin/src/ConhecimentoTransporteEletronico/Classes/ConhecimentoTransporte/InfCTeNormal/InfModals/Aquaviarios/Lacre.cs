/*
 * Holds one seal number, written as nLacre inside a container's seal list.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Aquaviarios
{
    public class Lacre
    {
        [XmlElement(ElementName = "nLacre")]
        public string nLacre { get; set; }
    }
}
