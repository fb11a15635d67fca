/*
 * Describes one container: its number, its seals and the documents it carries. Each list item is
 * written as a repeated element with no wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Aquaviarios
{
    public class DetCont
    {
        [XmlElement(ElementName = "nCont")]
        public string nCont { get; set; }

        [XmlElement(ElementName = "lacre")]
        public List<Lacre> Lacre { get; set; }

        [XmlElement(ElementName = "infDoc")]
        public List<InfDocAquav> InfDoc { get; set; }
    }
}
