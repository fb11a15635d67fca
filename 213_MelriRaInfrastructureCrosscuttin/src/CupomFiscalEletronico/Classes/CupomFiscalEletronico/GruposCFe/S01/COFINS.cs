/*
 * Defines the COFINS groups in the same way as the PIS classes. COFINS wraps five optional child
 * groups. Each group class shown keeps typed values behind XmlIgnore and serializes them through
 * string twins with the invariant culture. Each constructor seeds a fixed CST (1, 7, 99, 3 or 49),
 * written padded to two digits. The groups differ in which amounts they always write and which
 * they drop. A getter returning null makes XmlSerializer leave that element out, so these null
 * checks decide the shape of the output.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01
{
    /// <summary>
    /// Every non-null child becomes its own element and null children are skipped; nothing here
    /// enforces that only one is set.
    /// </summary>
    public class COFINS
    {
        [System.Xml.Serialization.XmlElement(ElementName = "COFINSAliq")]
        public COFINSAliq COFINSAliq { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "COFINSQtde")]
        public COFINSQtde COFINSQtde { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "COFINSNT")]
        public COFINSNT COFINSNT { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "COFINSSN")]
        public COFINSSN COFINSSN { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "COFINSOutr")]
        public COFINSOutr COFINSOutr { get; set; }
    }

    public class COFINSAliq
    {
        /// <summary>
        /// CST defaults to 1. Because XmlSerializer runs this constructor first, the value stays 1
        /// when the read XML has no CST element.
        /// </summary>
        public COFINSAliq()
        {
            CST = 1;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // PadLeft turns 1 into "01"; values that already have two digits pass unchanged.
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                // int.Parse reads "01" as 1; non-numeric text throws FormatException.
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
                // No zero check, so vBC is written even when it is 0, as "0.00".
                return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Only digits and one '.' are accepted; a minus sign or surrounding spaces throw
                // FormatException.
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
                // Four decimals: 7.6 writes "7.6000", and 0 writes "0.0000".
                return pCOFINS.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                pCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vCOFINS { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vCOFINS")]
        public string stringVCOFINS
        {
            get
            {
                // A zero or negative vCOFINS yields null, so the vCOFINS element is left out.
                if (vCOFINS <= 0)
                    return null;
                return vCOFINS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }

    public class COFINSNT
    {
        /// <summary>
        /// CST defaults to 7, written "07"; this group carries nothing but CST.
        /// </summary>
        public COFINSNT()
        {
            CST = 7;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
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
    }

    /// <summary>
    /// Combines the fields of COFINSAliq and COFINSQtde. vBC and pCOFINS are always written, while
    /// qBCProd and vAliqProd appear only when nonzero.
    /// </summary>
    public class COFINSOutr
    {
        public COFINSOutr()
        {
            // CST defaults to 99, which PadLeft leaves as "99".
            CST = 99;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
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

        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get
            {
                // Always written, so a group filled only with qBCProd and vAliqProd still outputs
                // vBC "0.00" and pCOFINS "0.0000".
                return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Same parse rule: digits and '.' only.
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
                // Four decimals, with no zero check.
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
                // An exact zero returns null and drops the element; 3 writes "3.0000".
                if (qBCProd == decimal.Zero)
                    return null;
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
                // Same rule as qBCProd: omitted at zero, otherwise four decimals.
                if (vAliqProd == decimal.Zero)
                    return null;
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
                // A zero or negative vCOFINS omits the element; 1.5 writes "1.50".
                if (vCOFINS <= 0)
                    return null;
                return vCOFINS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }

    /// <summary>
    /// Unlike COFINSOutr, this group writes both quantity fields every time, so zeros appear as
    /// "0.0000".
    /// </summary>
    public class COFINSQtde
    {
        public COFINSQtde()
        {
            // CST defaults to 3, written "03".
            CST = 3;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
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

        [System.Xml.Serialization.XmlIgnore]
        public decimal qBCProd { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "qBCProd")]
        public string stringQBCProd
        {
            get
            {
                // No zero check: 0 writes "0.0000", and 12 writes "12.0000".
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
                // Also always written with four decimals: 0.0761 writes "0.0761".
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
                // Zero or negative drops vCOFINS, as in the other groups.
                if (vCOFINS <= 0)
                    return null;
                return vCOFINS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }

    /// <summary>
    /// Carries only CST, with a default of 49.
    /// </summary>
    public class COFINSSN
    {
        public COFINSSN()
        {
            CST = 49;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                // 49 already has two digits, so PadLeft leaves "49".
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                CST = int.Parse(value);
            }
        }
    }
}
