/*
 * Carries the purchase group as three optional text elements, xNEmp, xPed and xCont, each left out
 * of the XML when null.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZB01
{
    public class Compra
    {
        [XmlElement(ElementName = "xNEmp")]
        public string xNEmp { get; set; }

        [XmlElement(ElementName = "xPed")]
        public string xPed { get; set; }

        [XmlElement(ElementName = "xCont")]
        public string xCont { get; set; }
    }
}
