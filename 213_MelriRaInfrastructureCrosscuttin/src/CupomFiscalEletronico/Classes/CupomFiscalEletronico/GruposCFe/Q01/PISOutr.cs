/*
 * PIS subgroup that SetarPIS uses for every CST outside its listed codes. It can carry both a
 * base-and-rate pair and a quantity-and-unit-value pair, and each element's getter decides on its
 * own whether that element appears.
 */
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01
{
    public class PISOutr
    {
        public PISOutr()
        {
            // 99 is only the default; SetarPIS sets CST to the code it received.
            CST = 99;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // PadLeft adds zeros up to two characters but never cuts: 1 gives "01", 99 stays
                // "99" and 123 stays "123".
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                CST = int.Parse(value);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // vBC is written even when 0, as "0.00".
                return vBC.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal pPIS { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "pPIS")]
        public string stringPPIS
        {
            get
            {
                // pPIS holds a fraction, not a percentage: SetarPIS turns 1.65 into 0.0165, which
                // is written here as "0.0165" with four decimals.
                return pPIS.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                pPIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal qBCProd { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "qBCProd")]
        public string stringQBCProd
        {
            get
            {
                // Omitted only when exactly zero, so SetarPIS's default branch, which never sets
                // this value, produces no qBCProd. A negative value would still be written.
                return qBCProd != 0 ? qBCProd.ToString("F4", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                qBCProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vAliqProd { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vAliqProd")]
        public string stringVAliqProd
        {
            get
            {
                // Follows the same exactly-zero rule as qBCProd.
                return vAliqProd != 0 ? vAliqProd.ToString("F4", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vAliqProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public decimal vPIS { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "vPIS")]
        public string stringVPIS
        {
            get
            {
                // vPIS is omitted when zero or below.
                return vPIS > 0 ? vPIS.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vPIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
