/*
 * Holds a Codigo and Valor pair. It is used both as a reply's status and as the VFP-e Erro
 * element.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class IntegradorResposta
    {
        [XmlElement(ElementName = "Codigo")]
        public string Codigo { get; set; }
        [XmlElement(ElementName = "Valor")]
        public string Valor { get; set; }
    }
}
