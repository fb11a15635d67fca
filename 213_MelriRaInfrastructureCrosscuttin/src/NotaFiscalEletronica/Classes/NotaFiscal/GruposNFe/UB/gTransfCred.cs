/*
 * Holds the vIBS and vCBS amounts as decimals. Both elements are always written with two decimals
 * in the invariant culture, so a zero amount appears as "0.00" rather than being left out.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gTransfCred
    {
        [XmlIgnore]
        public decimal vIBS { get; set; }

        [XmlElement(ElementName = "vIBS")]
        public string stringvIBS
        {
            get { return vIBS.ToString("F2", CultureInfo.InvariantCulture); }
            // Parsing accepts only digits and one dot, so a negative amount throws
            // FormatException.
            set { vIBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vCBS { get; set; }

        [XmlElement(ElementName = "vCBS")]
        public string stringvCBS
        {
            get { return vCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { vCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
