/*
 * Maps a PIS group whose output depends on which values are non-zero. It writes the vBC and pPIS
 * pair, the qBCProd and vAliqProd pair, or both. CST and vPIS are always written. All decimals are
 * formatted in invariant culture.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01
{
    public class PISOutr
    {
        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            // CST is padded to two digits, so 1 becomes 01.
            get { return CST.ToString().PadLeft(2, '0'); }
            set { CST = int.Parse(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            // A zero vBC omits the element. pPIS below follows the same rule.
            get { return vBC != 0 ? vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) : null; }
            set { vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal pPIS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "pPIS")]
        public string stringPPIS
        {
            get { return pPIS != 0 ? pPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) : null; }
            set { pPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal qBCProd { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "qBCProd")]
        public string stringQBCProd
        {
            // A non-zero qBCProd is always written with four decimals. A zero qBCProd is omitted
            // when vBC is non-zero, and written as 0.0000 when vBC is also zero, so at least one
            // of the two appears. For example, vBC 100 and pPIS 1.65 with both quantity values
            // zero give vBC 100.00 and pPIS 1.65, with no qBCProd or vAliqProd. If all four values
            // are zero, qBCProd and vAliqProd are written as 0.0000 and vBC and pPIS are omitted.
            get { return qBCProd != 0 ? qBCProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture) :
                (vBC != 0 ? null : qBCProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture)); }
            set { qBCProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vAliqProd { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vAliqProd")]
        public string stringVAliqProd
        {
            // vAliqProd is paired with pPIS the same way. A zero vAliqProd is omitted only when
            // pPIS is non-zero.
            get { return vAliqProd != 0 ? vAliqProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture) :
                (pPIS != 0 ? null : vAliqProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture)); }
            set { vAliqProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vPIS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vPIS")]
        public string stringVPIS
        {
            // vPIS is always written, with 0 as 0.00.
            get { return vPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }
    }
}
