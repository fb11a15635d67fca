/*
 * Carries the receipt's free-text complementary information as the single infCpl element.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01
{
    public class InfAdic
    {
        [XmlElement(ElementName ="infCpl")]
        public string infCpl { get; set; }
    }
}
