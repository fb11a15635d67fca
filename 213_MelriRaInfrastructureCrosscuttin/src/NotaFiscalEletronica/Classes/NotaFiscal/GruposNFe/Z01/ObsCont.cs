/*
 * One observation entry: the field name goes out as the xCampo attribute and its text as the
 * xTexto child.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01
{
    public class ObsCont
    {
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo { get; set; }

        [XmlElement(ElementName = "xTexto")]
        public string xTexto { get; set; }
    }
}
