/*
 * Holds the issuer address group as plain strings, except the postal code, which is an int under
 * XmlIgnore exposed through a string twin.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.C01
{
    public class EnderEmit
    {
        [XmlElement(ElementName = "xLgr")]
        public string xLgr { get; set; }

        [XmlElement(ElementName = "nro")]
        public string nro { get; set; }

        [XmlElement(ElementName = "xCpl")]
        public string xCpl { get; set; }

        [XmlElement(ElementName = "xBairro")]
        public string xBairro { get; set; }

        [XmlElement(ElementName = "xMun")]
        public string xMun { get; set; }

        [XmlIgnore]
        public int CEP { get; set; }

        [XmlElement(ElementName = "CEP")]
        public string stringCep
        {
            get
            {
                // Zero omits the element. Otherwise it is left-padded to eight digits to restore
                // zeros the int dropped, e.g. 1310100 becomes "01310100".
                return CEP == 0 ? null : CEP.ToString().PadLeft(8, '0');
            }
            set
            {
                // int.Parse throws on text with a hyphen or other non-digits, and on null.
                CEP = int.Parse(value);
            }
        }
    }
}
