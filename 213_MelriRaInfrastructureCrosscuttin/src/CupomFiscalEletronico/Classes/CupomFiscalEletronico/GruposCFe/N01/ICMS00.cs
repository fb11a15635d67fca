/*
 * Holds the ICMS subgroup that SetarICMS uses for codes 0, 20 and 90. Each numeric field is
 * XmlIgnore and is written through a string wrapper.
 */
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01
{
    public class ICMS00
    {
        public ICMS00()
        {
            // Defaults that SetarICMS overwrites with the caller's origin and code.
            Orig = 0;
            CST = 00;
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Orig")]
        public int Orig { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // Two-digit format, so CST 0 is written as "00" and 20 as "20".
                return CST.ToString("00");
            }
            set
            {
                CST = int.Parse(value);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public decimal pICMS { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "pICMS")]
        public string stringPICMS
        {
            get
            {
                // pICMS is always written with two decimals, e.g. 18 as "18.00".
                return pICMS.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                pICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vICMS { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vICMS")]
        public string stringVICMS
        {
            get
            {
                // vICMS is omitted when zero or below; SetarICMS never sets it.
                return vICMS > 0 ? vICMS.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

    }
}
