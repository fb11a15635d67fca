/*
 * Holds a rate-reduction pair: pRedAliq with two decimals and pAliqEfet with four. Both use the
 * invariant culture and are always written.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gRed
    {
        [XmlIgnore]
        public decimal pRedAliq { get; set; }

        [XmlElement(ElementName = "pRedAliq")]
        public string stringpRedAliq
        {
            get { return pRedAliq.ToString("F2", CultureInfo.InvariantCulture); }
            set { pRedAliq = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqEfet { get; set; }

        [XmlElement(ElementName = "pAliqEfet")]
        public string stringpAliqEfet
        {
            // Four decimal places, e.g. 17.5 becomes "17.5000" and 0.123456 becomes "0.1235".
            get { return pAliqEfet.ToString("F4", CultureInfo.InvariantCulture); }
            set { pAliqEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
