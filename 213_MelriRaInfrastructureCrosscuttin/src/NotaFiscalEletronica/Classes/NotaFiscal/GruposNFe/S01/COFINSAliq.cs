/*
 * Maps a tax group of CST, base, rate and value to XML, with each number written as
 * invariant-culture text through a paired string property. Every element is always written,
 * including zeros.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01
{
    public class COFINSAliq
    {
        [XmlIgnore]
        public int CST { get; set; }
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // PadLeft pads the plain ToString result: 1 becomes "01" and 49 stays "49". CST
                // defaults to 0, so an unset instance writes "00".
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                CST = int.Parse(value);
            }
        }

        [XmlIgnore]
        public decimal vBC { get; set; }
        [XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // Two decimals in invariant culture: 1000 is written as "1000.00", with no
                // thousands separator.
                return vBC.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal pCOFINS { get; set; }
        [XmlElement(ElementName = "pCOFINS")]
        public string stringPCOFINS
        {
            get
            {
                // The rate also uses two decimals, so 7.6 is written as "7.60", and a rate with
                // more digits, such as 7.655, is rounded.
                return pCOFINS.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                pCOFINS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vCOFINS { get; set; }
        [XmlElement(ElementName = "vCOFINS")]
        public string stringVCOFINS
        {
            get
            {
                return vCOFINS.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }

}
