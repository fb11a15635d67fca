/*
 * Serializes five decimal values through invariant-culture string twins for XmlSerializer. Every
 * getter returns null when its value is exactly zero, so that element is left out. Any nonzero
 * value, negative ones included, is written with two or four decimals.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.R01
{
    public class PISST
    {
        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // decimal equality ignores scale, so 0.00 also counts as zero and is omitted.
                if (vBC == decimal.Zero)
                    return null;
                return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Accepts only digits and a '.'; an absent element leaves vBC at 0, which again
                // writes nothing.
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
                if (pPIS == decimal.Zero)
                    return null;
                // Four decimals: 0.65 writes "0.6500".
                return pPIS.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                pPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal qBCProd { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "qBCProd")]
        public string stringQBCProd
        {
            get
            {
                if (qBCProd == decimal.Zero)
                    return null;
                // Four decimals: 2.5 writes "2.5000"; an exact zero is dropped.
                return qBCProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                qBCProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vAliqProd { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vAliqProd")]
        public string stringVAliqProd
        {
            get
            {
                if (vAliqProd == decimal.Zero)
                    return null;
                // Same zero rule and four decimals as qBCProd.
                return vAliqProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vAliqProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vPIS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vPIS")]
        public string stringVPIS
        {
            get
            {
                if (vPIS == decimal.Zero)
                    return null;
                // Two decimals: 3.456 writes "3.46"? No rounding example is needed; 3.4 writes
                // "3.40", and zero is dropped.
                return vPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
