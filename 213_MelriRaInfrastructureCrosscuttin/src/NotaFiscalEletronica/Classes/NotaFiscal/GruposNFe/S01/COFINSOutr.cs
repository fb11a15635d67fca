/*
 * Maps a tax group that can be expressed either by value base and percentage or by quantity and
 * unit amount. Each number is held in an XmlIgnore property, and a string twin returns its
 * invariant-culture text, or null to leave the element out. vBC and pCOFINS are omitted at zero.
 * qBCProd and vAliqProd are omitted only when they are zero and their counterpart, vBC or pCOFINS
 * respectively, is nonzero. vCOFINS is always written.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01
{
    public class COFINSOutr
    {
        [XmlIgnore]
        public int CST { get; set; }
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                CST = int.Parse(value);
            }
        }

        [XmlIgnore]
        public decimal vBC { get; set; }
        [XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // With vBC at zero the element is dropped. That zero is also what lets qBCProd be
                // written below.
                if (vBC != 0.00m)
                    return vBC.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal pCOFINS { get; set; }
        [XmlElement(ElementName = "pCOFINS")]
        public string stringPCOFINS
        {
            get
            {
                // pCOFINS at zero drops the element, for example when only the quantity form is
                // used.
                if (pCOFINS != 0.00m)
                    return pCOFINS.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                pCOFINS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal qBCProd { get; set; }
        [XmlElement(ElementName = "qBCProd")]
        public string stringQBCProd
        {
            get
            {
                // The result is chosen in three steps. Nonzero qBCProd is written, for example 3
                // becomes "3.0000". If qBCProd is zero but vBC is set, the element is omitted so
                // only the value base appears. If both are zero, "0.0000" is still written. The
                // case vBC = 100, qBCProd = 0 therefore yields only vBC = "100.00".
                if (qBCProd != 0.00m)
                    return qBCProd.ToString("F4", CultureInfo.InvariantCulture);
                else if (vBC != 0.00m)
                    return null;
                else
                    return qBCProd.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                qBCProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
        [XmlIgnore]
        public decimal vAliqProd { get; set; }
        [XmlElement(ElementName = "vAliqProd")]
        public string stringVAliqProd
        {
            get
            {
                // Mirrors qBCProd, keyed on pCOFINS. With pCOFINS = 7.6 and vAliqProd = 0 only
                // pCOFINS is written. With both at zero, vAliqProd is written as "0.0000".
                if (vAliqProd != 0.00m)
                    return vAliqProd.ToString("F4", CultureInfo.InvariantCulture);
                else if (pCOFINS != 0.00m)
                    return null;
                else
                    return vAliqProd.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                vAliqProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
        [XmlIgnore]
        public decimal vCOFINS { get; set; }
        [XmlElement(ElementName = "vCOFINS")]
        public string stringVCOFINS
        {
            get
            {
                // Written even when zero, as "0.00", so the group always carries its value
                // element.
                return vCOFINS.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

    }

}
