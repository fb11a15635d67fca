/*
 * Serializes five decimal COFINS values through invariant-culture string twins for XmlSerializer.
 * vBC, pCOFINS, qBCProd and vAliqProd return null at exact zero, so their elements are omitted.
 * vCOFINS has no check and is always written.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.T01
{
    public class COFINSST
    {
        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // Equality with decimal.Zero ignores scale, so 0.00 is dropped too; negative
                // values are still written.
                if (vBC == decimal.Zero)
                    return null;
                return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Only digits and '.' parse; a sign or spaces throw FormatException.
                vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal pCOFINS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "pCOFINS")]
        public string stringPCOFINS
        {
            get
            {
                if (pCOFINS == decimal.Zero)
                    return null;
                // Four decimals: 3 writes "3.0000".
                return pCOFINS.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                pCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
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
                // Omitted at zero; otherwise four decimals, so 1.25 writes "1.2500".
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
                // Same zero rule and four-decimal format as qBCProd.
                return vAliqProd.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vAliqProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vCOFINS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vCOFINS")]
        public string stringVCOFINS
        {
            get
            {
                // 1234.5 writes "1234.50", and a zero vCOFINS still writes "0.00".
                return vCOFINS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
