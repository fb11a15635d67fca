/*
 * Serializes tax groups to and from XML with XmlSerializer. PIS wraps five child groups, each
 * written as an element of the same name, and a null child writes no element. Each leaf class
 * keeps its values in XmlIgnore int or decimal properties. A string twin of each value is what the
 * serializer actually reads and writes, so formatting and parsing happen in those getters and
 * setters, using the invariant culture.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01
{
    /// <summary>
    /// Nothing here limits how many children are set; each non-null one is written.
    /// </summary>
    public class PIS
    {
        [System.Xml.Serialization.XmlElement(ElementName = "PISAliq")]
        public PISAliq PISAliq { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PISQtde")]
        public PISQtde PISQtde { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PISNT")]
        public PISNT PISNT { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PISSN")]
        public PISSN PISSN { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "PISOutr")]
        public PISOutr PISOutr { get; set; }
    }

    public class PISAliq
    {
        /// <summary>
        /// XmlSerializer runs this constructor before reading elements, so CST stays 1 when the XML
        /// has no CST element.
        /// </summary>
        public PISAliq()
        {
            CST = 1;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // Pads to two digits: 1 writes "01", and 12 stays "12".
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                // int.Parse reads "01" back as 1.
                CST = int.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // Always written, even at zero: 0 gives "0.00", and 10.5 gives "10.50".
                return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // AllowDecimalPoint alone accepts digits with an optional '.'; a sign, spaces or a
                // thousands separator throw FormatException.
                vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal pPIS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "pPIS")]
        public string stringPPIS
        {
            get
            {
                // Four decimals: 1.65 writes "1.6500".
                return pPIS.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                pPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vPIS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vPIS")]
        public string stringVPIS
        {
            get
            {
                // A zero or negative value returns null, and XmlSerializer then writes no vPIS
                // element.
                if (vPIS <= 0)
                    return null;
                return vPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }

    public class PISNT
    {
        public PISNT()
        {
            // Defaults to 7, written as "07"; this group carries only CST.
            CST = 7;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                CST = int.Parse(value);
            }
        }
    }
}
