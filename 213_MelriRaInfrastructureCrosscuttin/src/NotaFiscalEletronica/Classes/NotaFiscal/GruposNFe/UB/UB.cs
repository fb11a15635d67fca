/*
 * Maps a devolution tax group for NF-e XML: the returned percentage and the returned IPI value are
 * kept as decimals and ignored by XmlSerializer, while paired string properties carry them in and
 * out of the XML. Each string getter writes two fixed decimals with a dot, and each setter parses
 * the text back into the decimal.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class ImpostoDevol
    {
        [XmlIgnore]
        public decimal pDevol { get; set; }       
        [XmlElement(ElementName = "pDevol")]
        public string stringPDevol
        {
            get
            {
                // Two fixed decimals in invariant culture, so 12.5m is written as "12.50" and 3m
                // as "3.00".
                return pDevol.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                // Only a decimal point is allowed here, so text with a sign, spaces or thousands
                // separators, such as "-1.00", throws FormatException.
                pDevol = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "IPI")]
        public IPIDevol IPI { get; set; }
    }

    public class IPIDevol
    {
        [XmlIgnore]
        public decimal vIPIDevol { get; set; }        
        [XmlElement(ElementName = "vIPIDevol")]
        public string stringVIPIDevol
        {
            get
            {
                return vIPIDevol.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                // Same rule as pDevol: anything but digits and one dot throws instead of falling
                // back to a default.
                vIPIDevol = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
