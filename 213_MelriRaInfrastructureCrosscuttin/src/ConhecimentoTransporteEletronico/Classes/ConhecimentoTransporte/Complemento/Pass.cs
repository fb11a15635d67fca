/*
 * One xPass text; Fluxo.Passagem joins every entry of its list with commas.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento
{
    public class Pass
    {
        [XmlElement(ElementName = "xPass")]
        public string xPass { get; set; }
    }
}
