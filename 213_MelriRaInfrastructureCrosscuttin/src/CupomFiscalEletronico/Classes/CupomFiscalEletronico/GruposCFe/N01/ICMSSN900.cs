/*
 * ICMS subgroup that SetarICMS picks only for code 900. It holds the origin, a three-digit CSOSN,
 * a percentage and an optional amount.
 */
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01
{
    public class ICMSSN900
    {
        public ICMSSN900()
        {
            // Defaults; SetarICMS overwrites Orig, CSOSN and pICMS.
            Orig = 0;
            CSOSN = 900;
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Orig")]
        public int Orig { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int CSOSN { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CSOSN")]
        public string stringCSOSN
        {
            get
            {
                // Three-digit format. On read, int.Parse throws FormatException for non-numeric
                // text.
                return CSOSN.ToString("000");
            }
            set
            {
                CSOSN = int.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal pICMS { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "pICMS")]
        public string stringPICMS
        {
            get
            {
                // pICMS holds the caller's percentage unchanged and is always written with two
                // decimals, e.g. 7 as "7.00".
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
                // Omitted when zero or negative. SetarICMS does not fill vICMS, so it stays out
                // unless set elsewhere.
                return vICMS > 0 ? vICMS.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

    }
}
