/*
 * Holds export indication data: nRE is always written as an integer, chNFe is left out when null,
 * and qExport is always written with four invariant decimals.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01
{
    public class exportInd
    {
        [XmlElement(ElementName = "nRE")]
        public int nRE { get; set; }

        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        [XmlIgnore]
        public decimal qExport { get; set; }

        [XmlElement(ElementName = "qExport")]
        public string stringQExport
        {
            get
            {
                // There is no zero check, so zero is written as "0.0000" and 1.5 becomes "1.5000".
                return this.qExport.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                this.qExport = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
