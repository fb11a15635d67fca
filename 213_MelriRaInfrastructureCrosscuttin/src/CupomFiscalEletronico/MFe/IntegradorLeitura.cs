/*
 * Reads an Integrador root down to its Identificador only; XmlSerializer skips any other child
 * elements.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    [XmlRoot(ElementName="Integrador")]
    [System.Serializable]
    public class IntegradorLeitura
    {
        [XmlElement("Identificador")]
        public Identificador Identificador { get; set; }
    }
}
