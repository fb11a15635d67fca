/*
 * Serializes to an Identificador element whose Valor child holds an integer; IntegradorEnvio fills
 * it with the cashier number.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    [XmlRoot(ElementName = "Identificador")]
    [System.Serializable]
    public class Identificador
    {
        [XmlElement(ElementName = "Valor")]
        public int Valor { get; set; }
    }
}
