/*
 * Maps a CBS group whose effective rate and tax value are decimals, always serialized with four
 * and two invariant decimals. tpALCZFMCBS and nProcSuframa carry [XmlIgnore] and have no string
 * twin, so they are never written to or read from XML.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gALCZFMCBS
    {
        /// <summary>
        /// XmlSerializer ignores this property, so only code can set or read it.
        /// </summary>
        [XmlIgnore]
        public int tpALCZFMCBS { get; set; }
        [XmlIgnore]
        public string nProcSuframa { get; set; }
        [XmlIgnore]
        public decimal pAliqEfetRegCBS { get; set; }
        [XmlElement(ElementName = "pAliqEfetRegCBS")]
        public string stringpAliqEfetRegCBS
        {
            get
            {
              // The rate is always written, so 0.9 becomes "0.9000" and zero becomes "0.0000".
              return pAliqEfetRegCBS.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                // Passing CultureInfo.InvariantCulture as the provider has the same effect as the
                // NumberFormatInfo.InvariantInfo used in the other classes.
                pAliqEfetRegCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            }
        }
        [XmlIgnore]
        public decimal vTribRegCBS { get; set; }
        [XmlElement(ElementName = "vTribRegCBS")]
        public string stringvTribRegCBS
        {
            get
            {
              return vTribRegCBS.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vTribRegCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            }
        }

    }
}
