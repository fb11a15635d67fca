/*
 * Observation serialized as an xCampo attribute plus an xTexto element.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01
{
    public class ObsFisco
    {
        [XmlAttribute(AttributeName = "xCampo")]
        public string xCampo { get; set; }
        
        [XmlElement(ElementName = "xTexto")]
        public string xTexto { get; set; }

        /// <summary>
        /// True only on an exact, case-sensitive match with the placeholder text;
        /// ProjectedAsCollection skips such entries.
        /// </summary>
        [XmlIgnore]
        public bool obsFiscoPadrao => "xTexto1".Equals(xTexto);
    }
}
