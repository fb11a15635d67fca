/*
 * Holds the government-purchase group attached to Ide. Typed values are hidden from XmlSerializer,
 * and string wrappers format and parse them with the invariant culture.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01
{
    public class gCompraGov
    {
        [XmlIgnore]
        public int tpEnteGov { get; set; }

        [XmlElement(ElementName = "tpEnteGov")]
        public string stringtpEnteGov
        {
            get
            {
                // 0 omits tpEnteGov. The setter's int.Parse throws on null or non-numeric text, so
                // an empty element fails deserialization.
                if (tpEnteGov != 0)
                    return tpEnteGov.ToString();

                return null;
            }
            set { tpEnteGov = int.Parse(value); }
        }

        [XmlIgnore]
        public decimal pRedutor { get; set; }

        [XmlElement(ElementName = "pRedutor")]
        public string stringpRedutor
        {
            // Always written, even when 0, with two decimals and a dot, e.g. 12.5 becomes "12.50".
            get { return pRedutor.ToString("F2", CultureInfo.InvariantCulture); }
            // AllowDecimalPoint alone rejects signs, spaces and thousands separators, so "-1" or "
            // 5" throws FormatException.
            set { pRedutor = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public int tpOperGov { get; set; }

        [XmlElement(ElementName = "tpOperGov")]
        public string stringtpOperGov
        {
            get
            {
                if (tpOperGov != 0)
                    return tpOperGov.ToString();

                return null;
            }
            set { tpOperGov = int.Parse(value); }
        }

        [XmlElement(ElementName = "refDFeAnt")]
        public string refDFeAnt { get; set; }
    }
}
