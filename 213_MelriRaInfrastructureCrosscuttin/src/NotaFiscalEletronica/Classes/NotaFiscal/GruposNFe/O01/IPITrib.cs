/*
 * Maps the taxed IPI group, where IpiPorUnidade picks one of two output shapes. When the flag is
 * false, vBC and pIPI are written and qUnid and vUnid are omitted. When it is true, the reverse
 * happens. CST and vIPI are written in both shapes. Deserializing qUnid or vUnid turns the flag
 * on, so XML that is read in keeps its shape when written out again.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01
{
    public class IPITrib
    {
        /// <summary>
        /// This flag is not serialized. Set it directly when filling qUnid and vUnid in code,
        /// because only their string setters turn it on.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IpiPorUnidade { get; set; }
        
        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            // CST is formatted to at least two digits, so 0 is written as 00.
            get { return CST.ToString("00"); }
            set { CST = int.Parse(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            // With the flag false, a vBC of 100 and a pIPI of 5 are written as 100.00 and 5.00.
            // With the flag true, both elements are omitted.
            get { return !IpiPorUnidade ? vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) : null; }
            set { vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal pIPI { get; set; }
        
        [System.Xml.Serialization.XmlElement(ElementName = "pIPI")]
        public string stringPIPI
        {
            get { return !IpiPorUnidade ? pIPI.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) : null; }
            set { pIPI = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal qUnid { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "qUnid")]
        public string stringQUnid
        {
            // The value uses four decimals, so a qUnid of 2 becomes 2.0000. The setter turns the
            // flag on before parsing, so the flag stays on even if decimal.Parse then throws.
            get { return IpiPorUnidade == false ? null : qUnid.ToString("F4", System.Globalization.CultureInfo.InvariantCulture); }
            set { IpiPorUnidade = true;  qUnid = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vUnid { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vUnid")]
        public string stringVUnid
        {
            get { return IpiPorUnidade == false ? null : vUnid.ToString("F4", System.Globalization.CultureInfo.InvariantCulture); }
            set { IpiPorUnidade = true;  vUnid = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vIPI { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vIPI")]
        public string stringVIPI
        {
            // This is written in both shapes, with 0 as 0.00.
            get { return vIPI.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vIPI = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }
    }
}
