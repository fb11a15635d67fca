/*
 * Holds one observation as an XML pair: xCampo is written as an attribute of the element, and
 * xTexto as a child element.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento
{
    using System.Xml.Serialization;

    public class ObsBase
    {
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo { get; set; }

        [XmlElement(ElementName = "xTexto")]
        public string xTexto { get; set; }
    }
}
