/*
 * Maps a tax group with six numeric values to and from XML through XmlSerializer. Each value lives
 * in an XmlIgnore property, and a string twin marked with XmlElement turns it into element text
 * and back. No getter returns null, so every element is written even when its value is zero.
 * Quantities and rates use four decimals and monetary values use two, all in invariant culture, so
 * the decimal separator is always '.' whatever the thread culture.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS53
    {
        /// <summary>
        /// Deserialization calls this constructor first, so CST stays 53 and orig stays 0 unless
        /// the input carries those elements.
        /// </summary>
        public ICMS53()
        {
            orig = 0;
            CST = 53;
        }

        [XmlElement(ElementName = "orig")]
        public int orig { get; set; }

        [XmlIgnore]
        public int CST { get; set; }
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // CST 53 is written as "53", and a single-digit code such as 3 as "03". int.Parse
                // in the setter uses the current culture and accepts the padded form back.
                return CST.ToString("00");
            }
            set
            {
                CST = int.Parse(value);
            }
        }

        [XmlIgnore]
        public decimal qBCMono { get; set; }
        [XmlElement(ElementName = "qBCMono")]
        public string stringqBCMono
        {
            get
            {
                // F4 keeps four decimals: 10 is written as "10.0000".
                return qBCMono.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                // The setter runs only when an element is read. A value such as "-1.5" or
                // "1,000.00" throws FormatException, because only the decimal point is allowed.
                qBCMono = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal adRemICMS { get; set; }
        [XmlElement(ElementName = "adRemICMS")]
        public string stringADREMICMS
        {
            get
            {
                return adRemICMS.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                adRemICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vICMSMonoOp { get; set; }
        [XmlElement(ElementName = "vICMSMonoOp")]
        public string stringVICMSMONOOP
        {
            get
            {
                // F2 rounds to two decimals, so 12.345678 is written as "12.35".
                return vICMSMonoOp.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vICMSMonoOp = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal pDif { get; set; }
        [XmlElement(ElementName = "pDif")]
        public string stringpDif
        {
            get
            {
                // pDif is formatted with four decimals even though it sits among two-decimal money
                // fields: 33.3333 is written as-is, and 40 as "40.0000".
                return pDif.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                pDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vICMSMonoDif { get; set; }
        [XmlElement(ElementName = "vICMSMonoDif")]
        public string stringVICMSMONODIF
        {
            get
            {
                return vICMSMonoDif.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vICMSMonoDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vICMSMono { get; set; }
        [XmlElement(ElementName = "vICMSMono")]
        public string stringVICMSMONO
        {
            get
            {
                return vICMSMono.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vICMSMono = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

    }
}
