/*
 * Represents one addition of an import declaration. Zero discounts, order item numbers that are
 * not positive and empty drawback numbers become null so XmlSerializer leaves their elements out,
 * while nAdicao and nSeqAdic are always written.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01
{
    public class adi
    {
        [XmlElement(ElementName = "nAdicao")]
        public int nAdicao { get; set; }

        [XmlElement(ElementName = "nSeqAdic")]
        public int nSeqAdic { get; set; }

        [XmlElement(ElementName = "cFabricante")]
        public string cFabricante { get; set; }

        [XmlIgnore]
        public decimal vDescDI { get; set; }

        [XmlElement(ElementName = "vDescDI")]
        public string stringVDescDI
        {
            get
            {
                // A zero discount is left out, and 10 is written as "10.00".
                if (vDescDI == 0)
                    return null;
                return this.vDescDI.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vDescDI = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "xPed")]
        public string xPed { get; set; }

        [XmlIgnore]
        public int nItemPed { get; set; }

        [XmlElement(ElementName = "nItemPed")]
        public string StringNItemPed
        {
            get
            {
                // Any value <= 0 is left out, so an unset 0 or a negative number emits nothing,
                // and 7 is written as "7".
                if (nItemPed <= 0)
                    return null;

                return nItemPed.ToString();
            }
            set
            {
                // int.Parse uses the current culture; null throws ArgumentNullException and
                // non-numeric text throws FormatException.
                nItemPed = int.Parse(value);
            }
        }

        [XmlIgnore]
        public string nDraw { get; set; }

        [XmlElement(ElementName = "nDraw")]
        public string stringnDraw
        {
            get
            {
                // An empty string is turned into null here, so no element is written instead of an
                // empty nDraw element.
                if (!string.IsNullOrEmpty(nDraw))
                    return nDraw;
                return null;
            }
            set
            {
                nDraw = value;
            }
        }
    }
}
