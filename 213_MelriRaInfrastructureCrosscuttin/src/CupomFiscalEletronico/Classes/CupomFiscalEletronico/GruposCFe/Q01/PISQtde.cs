/*
 * PIS subgroup for CST 3, where the tax base is a quantity times a per-unit value. SetarPIS fills
 * both from its quantidade and valorUnidade arguments.
 */
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01
{
    public class PISQtde
    {
        public PISQtde()
        {
            // Default that SetarPIS overwrites with the same code, 3.
            CST = 3;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // Padded to two characters, so 3 is written as "03"; on read, int.Parse throws on
                // non-numeric text.
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                CST = int.Parse(value);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public decimal qBCProd { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "qBCProd")]
        public string stringQBCProd
        {
            get
            {
                // Unlike in PISOutr, qBCProd and vAliqProd are always written with four decimals,
                // e.g. 10 as "10.0000" and 0 as "0.0000".
                return qBCProd.ToString("F4", CultureInfo.InvariantCulture);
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
                return vAliqProd.ToString("F4", CultureInfo.InvariantCulture);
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
                // vPIS is omitted when zero or below, and SetarPIS does not fill it.
                return vPIS > 0 ? vPIS.ToString("F2", CultureInfo.InvariantCulture) : null;
            }
            set
            {
                vPIS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
