/*
 * Holds the regular-taxation group: CSTReg and cClassTribReg as zero-padded integer codes, then
 * effective rates and amounts for IBSUF, IBSMun and CBS as decimals. Each typed property is marked
 * XmlIgnore and its string wrapper does the conversion. Code sets the typed values, and
 * XmlSerializer only sees the strings, with every element always written.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gTribRegular
    {
        [XmlIgnore]
        public int CSTReg { get; set; }

        /// <summary>
        /// The element name comes from the attribute, so the property name strinCSTReg has no
        /// effect on the XML.
        /// </summary>
        [XmlElement(ElementName = "CSTReg")]
        public string strinCSTReg
        {
            // Pads to three digits, e.g. 1 becomes "001".
            get { return CSTReg.ToString("000"); }
            // int.Parse throws on null or non-numeric text, so a missing or empty element fails
            // deserialization instead of reading as 0.
            set { CSTReg = int.Parse(value); }
        }

        [XmlIgnore]
        public int cClassTribReg { get; set; }

        [XmlElement(ElementName = "cClassTribReg")]
        public string stringcClassTribReg
        {
            // Pads to six digits, e.g. 12 becomes "000012". Codes above 999999 print with more
            // digits.
            get { return cClassTribReg.ToString("000000"); }
            set { cClassTribReg = int.Parse(value); }
        }

        [XmlIgnore]
        public decimal pAliqEfetRegIBSUF { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegIBSUF")]
        public string stringpAliqEfetRegIBSUF
        {
            // Effective rates use two decimals here, e.g. 0.1234 becomes "0.12".
            get { return pAliqEfetRegIBSUF.ToString("F2", CultureInfo.InvariantCulture); }
            // Only digits and a dot are accepted; signs and spaces throw FormatException.
            set { pAliqEfetRegIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribRegIBSUF { get; set; }

        [XmlElement(ElementName = "vTribRegIBSUF")]
        public string stringvTribRegIBSUF
        {
            // Amounts, like rates, are always written, so 0 appears as "0.00".
            get { return vTribRegIBSUF.ToString("F2", CultureInfo.InvariantCulture); }
            set { vTribRegIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqEfetRegIBSMun { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegIBSMun")]
        public string stringpAliqEfetRegIBSMun
        {
            get { return pAliqEfetRegIBSMun.ToString("F2", CultureInfo.InvariantCulture); }
            set { pAliqEfetRegIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribRegIBSMun { get; set; }

        [XmlElement(ElementName = "vTribRegIBSMun")]
        public string stringvTribRegIBSMun
        {
            get { return vTribRegIBSMun.ToString("F2", CultureInfo.InvariantCulture); }
            set { vTribRegIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqEfetRegCBS { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegCBS")]
        public string stringpAliqEfetRegCBS
        {
            get { return pAliqEfetRegCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { pAliqEfetRegCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribRegCBS { get; set; }

        [XmlElement(ElementName = "vTribRegCBS")]
        public string stringvTribRegCBS
        {
            get { return vTribRegCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { vTribRegCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
