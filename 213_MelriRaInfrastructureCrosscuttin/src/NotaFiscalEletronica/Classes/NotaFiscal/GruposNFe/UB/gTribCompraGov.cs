/*
 * Holds three rate-and-amount pairs, for IBSUF, IBSMun and CBS. Each decimal is hidden from
 * XmlSerializer behind a string wrapper. Every wrapper formats with two decimals in the invariant
 * culture and is written even when 0. Every setter parses with only AllowDecimalPoint.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gTribCompraGov
    {
        [XmlIgnore]
        public decimal pAliqIBSUF { get; set; }

        [XmlElement(ElementName = "pAliqIBSUF")]
        public string stringpAliqIBSUF
        {
            // Rates keep two places here, e.g. 0.1 becomes "0.10" and 0.1234 becomes "0.12".
            get { return pAliqIBSUF.ToString("F2", CultureInfo.InvariantCulture); }
            // A comma decimal separator, a sign or surrounding spaces make decimal.Parse throw
            // FormatException, so input must use a dot.
            set { pAliqIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribIBSUF { get; set; }

        [XmlElement(ElementName = "vTribIBSUF")]
        public string stringvTribIBSUF
        {
            // Nothing in this class derives an amount from its rate; each vTrib value is written
            // exactly as set, rounded to two places.
            get { return vTribIBSUF.ToString("F2", CultureInfo.InvariantCulture); }
            set { vTribIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqIBSMun { get; set; }

        [XmlElement(ElementName = "pAliqIBSMun")]
        public string stringpAliqIBSMun
        {
            get { return pAliqIBSMun.ToString("F2", CultureInfo.InvariantCulture); }
            set { pAliqIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribIBSMun { get; set; }

        [XmlElement(ElementName = "vTribIBSMun")]
        public string stringvTribIBSMun
        {
            get { return vTribIBSMun.ToString("F2", CultureInfo.InvariantCulture); }
            set { vTribIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqCBS { get; set; }

        [XmlElement(ElementName = "pAliqCBS")]
        public string stringpAliqCBS
        {
            get { return pAliqCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { pAliqCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribCBS { get; set; }

        [XmlElement(ElementName = "vTribCBS")]
        public string stringvTribCBS
        {
            get { return vTribCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { vTribCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
