/*
 * Maps a tax group to and from XML through XmlSerializer, with fixed text formats for its numbers.
 * Each value is stored in an XmlIgnore property. A paired string property, named by XmlElement,
 * carries the element text: its getter formats the number in invariant culture for writing, and
 * its setter parses the text back when reading. No getter here returns null, so every element is
 * written, even at zero.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS02
    {
        /// <summary>
        /// XmlSerializer runs this constructor before it applies any element it reads. An input
        /// without a CST element therefore keeps CST at 2, and one without orig keeps orig at 0.
        /// </summary>
        public ICMS02()
        {
            orig = 0;
            CST = 02;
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
                // "00" pads to at least two digits, so 2 is written as "02". Values of 100 or more
                // keep all their digits.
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
                // F4 always writes four decimals: 1.5 becomes "1.5000" and 2.123456 becomes
                // "2.1235".
                return qBCMono.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                // AllowDecimalPoint on its own accepts only digits and one '.'. A sign, a
                // thousands separator or surrounding spaces make Parse throw FormatException.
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
