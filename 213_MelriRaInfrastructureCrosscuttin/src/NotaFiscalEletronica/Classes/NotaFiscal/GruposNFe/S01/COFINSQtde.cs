/*
 * Maps a tax group of CST, quantity, unit amount and value to XML. Each number is paired with a
 * string property that formats it with invariant culture on write and parses it on read. All four
 * elements are always written. Quantity and unit amount use four decimals and the value uses two.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01
{
    public class COFINSQtde
    {
        [XmlIgnore]
        public int CST { get; set; }
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // Padding is applied to the plain digits: 3 gives "03", and -1 stays "-1" because
                // it already has two characters.
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                CST = int.Parse(value);
            }
        }

        [XmlIgnore]
        public decimal qBCProd { get; set; }
        [XmlElement(ElementName = "qBCProd")]
        public string stringQBCProd
        {
            get
            {
                // Four decimals: a quantity of 12 is written as "12.0000".
                return qBCProd.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                qBCProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
        [XmlIgnore]
        public decimal vAliqProd { get; set; }
        [XmlElement(ElementName = "vAliqProd")]
        public string stringVAliqProd
        {
            get
            {
                // Four decimals keep small unit amounts such as 0.1234 intact instead of rounding
                // them to cents.
                return vAliqProd.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                vAliqProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vCOFINS { get; set; }
        [XmlElement(ElementName = "vCOFINS")]
        public string stringVCOFINS
        {
            get
            {
                // Two decimals: 0.912 is rounded and written as "0.91".
                return vCOFINS.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
