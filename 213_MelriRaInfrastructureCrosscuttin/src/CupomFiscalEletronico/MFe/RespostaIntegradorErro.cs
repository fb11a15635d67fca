/*
 * Binds the Codigo and Valor XML elements to plain strings for XmlSerializer.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class RespostaIntegradorErro
    {
        [XmlElement(ElementName = "Codigo")]
        public string Codigo { get; set; }

        [XmlElement(ElementName = "Valor")]
        public string Valor { get; set; }
    }
}
