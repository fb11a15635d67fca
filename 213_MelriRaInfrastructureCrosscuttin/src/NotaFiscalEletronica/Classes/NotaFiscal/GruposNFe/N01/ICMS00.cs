/*
 * Holds one ICMS00 tax group so XmlSerializer can write it and read it back. Each number is kept
 * in an [XmlIgnore] property. A paired string property formats that number on write and parses it
 * on read. Amounts are written with two decimals in the invariant culture, so 1234.5m becomes
 * "1234.50". The FCP pair is left out when pFCP is zero or negative.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS00
    {

        /// <summary>
        /// CST starts at 0, which the string accessor writes as "00".
        /// </summary>
        public ICMS00()
        {
            orig = 0;
            CST = 0;
        }

        [XmlElement(ElementName = "orig")]
        public int orig { get; set; }

        [XmlIgnore]
        public int CST { get; set; }

        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            // Format "00" pads to two digits, and int.Parse accepts the padded form on read, so
            // "00" gives 0.
            get { return CST.ToString("00"); }
            set { this.CST = int.Parse(value); }
        }

        [XmlElement(ElementName = "modBC")]
        public int modBC { get; set; }

        [XmlIgnore]
        public decimal vBC { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get { return vBC.ToString("F2", CultureInfo.InvariantCulture); }
            // With only AllowDecimalPoint, signs, thousands separators and surrounding spaces are
            // rejected. So "-5.00" or "1,000.00" throws FormatException.
            set { this.vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pICMS { get; set; }

        [XmlElement(ElementName = "pICMS")]
        public string stringPICMS
        {
            get { return pICMS.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.pICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMS { get; set; }

        [XmlElement(ElementName = "vICMS")]
        public string stringVICMS
        {
            get { return vICMS.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pFCP { get; set; }

        [XmlIgnore]
        public decimal vFCP { get; set; }

        [XmlElement(ElementName = "pFCP")]
        public string stringPFCP
        {
            get
            {
                // Returning null makes XmlSerializer leave the pFCP element out.
                if (pFCP <= 0) return null;

                return pFCP.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.pFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "vFCP")]
        public string stringVFCP
        {
            get
            {
                // This checks pFCP, not vFCP. So vFCP is written exactly when pFCP is, even if
                // vFCP is zero or non-zero on its own.
                if (pFCP <= 0) return null;

                return vFCP.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.vFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
