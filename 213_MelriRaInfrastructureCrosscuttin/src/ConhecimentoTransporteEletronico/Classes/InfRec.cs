/*
 * Holds a receipt number nRec as text and tMed as an integer that is 0 when absent.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    public class InfRec
    {
        [XmlElement(ElementName = "nRec")]
        public string nRec { get; set; }

        [XmlElement(ElementName = "tMed")]
        public int tMed { get; set; }
    }
}
