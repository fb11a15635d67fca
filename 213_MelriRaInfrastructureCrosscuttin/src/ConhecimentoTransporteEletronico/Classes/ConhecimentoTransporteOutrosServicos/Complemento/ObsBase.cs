/*
 * Holds one observation entry, with xCampo written as an XML attribute naming the field and xTexto
 * as a child element.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Complemento
{
    public class ObsBase
    {
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo { get; set; }

        [XmlElement(ElementName = "xTexto")]
        public string xTexto { get; set; }
    }
}
