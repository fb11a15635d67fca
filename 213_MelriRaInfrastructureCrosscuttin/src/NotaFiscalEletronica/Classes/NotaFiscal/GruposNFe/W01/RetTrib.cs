/*
 * Maps a group of withheld amounts to and from XML through XmlSerializer. Each value is stored in
 * an XmlIgnore property, and a string twin formats it with two decimals in invariant culture, or
 * returns null at zero so the element is omitted. Five of the values are double and two are
 * decimal. Only the two decimal values hold their written cents exactly. The double values can
 * carry binary rounding that F2 formatting then hides.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01
{
    public class RetTrib
    {
        /// <summary>
        /// Valor Retido PIS
        /// </summary>
        [XmlIgnore]
        public double vRetPIS { get; set; }
        [XmlElement(ElementName = "vRetPIS")]
        public string stringVRetPIS
        {
            get
            {
                // The exact comparison with 0.00 means any tiny nonzero double, such as the
                // remainder of a subtraction, is treated as present and written as "0.00".
                if (vRetPIS != 0.00)
                    return vRetPIS.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                // double.Parse with AllowDecimalPoint reads "15.20" into the nearest double. A
                // sign or an exponent such as "1E3" throws FormatException.
                vRetPIS = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Valor Retido COFINS
        /// </summary>
        [XmlIgnore]
        public double vRetCOFINS { get; set; }
        [XmlElement(ElementName = "vRetCOFINS")]
        public string stringVRetCOFINS
        {
            get
            {
                // Same null-at-zero rule as vRetPIS: 3.456 is written as "3.46".
                if (vRetCOFINS != 0.00)
                    return vRetCOFINS.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vRetCOFINS = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Valor Retido CSLL
        /// </summary>
        [XmlIgnore]
        public double vRetCSLL { get; set; }
        [XmlElement(ElementName = "vRetCSLL")]
        public string stringVRetCSLL
        {
            get
            {
                if (vRetCSLL != 0.00)
                    return vRetCSLL.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vRetCSLL = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Base de Cálculo do IRRF
        /// </summary>
        [XmlIgnore]
        public decimal vBCIRRF { get; set; }
        [XmlElement(ElementName = "vBCIRRF")]
        public string stringVBCIRRF
        {
            get
            {
                // This value is a decimal, so the zero test is exact and 1500 is written as
                // "1500.00".
                if (vBCIRRF != 0.00m)
                    return vBCIRRF.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vBCIRRF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Valor Retido IRRF
        /// </summary>
        [XmlIgnore]
        public decimal vIRRF { get; set; }
        [XmlElement(ElementName = "vIRRF")]
        public string stringVIRRF
        {
            get
            {
                // Zero omits the element, and any nonzero decimal is rounded to two places, for
                // example 22.505 becomes "22.51".
                if (vIRRF != 0.00m)
                    return vIRRF.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vIRRF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Base de Cálculo da Retenção Previdenciária.
        /// </summary>
        [XmlIgnore]
        public double vBCRetPrev { get; set; }
        [XmlElement(ElementName = "vBCRetPrev")]
        public string stringVBCRetPrev
        {
            get
            {
                // A double compared exactly with zero, then formatted to two decimals, so 0.004 is
                // still written, as "0.00".
                if (vBCRetPrev != 0.00)
                    return vBCRetPrev.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vBCRetPrev = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Valor Retido da Previdência
        /// </summary>
        [XmlIgnore]
        public double vRetPrev { get; set; }
        [XmlElement(ElementName = "vRetPrev")]
        public string stringVRetPrev
        {
            get
            {
                // Omitted at zero. Otherwise formatted with two decimals in invariant culture, so
                // the separator is always '.'.
                if (vRetPrev != 0.00)
                    return vRetPrev.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vRetPrev = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }

}
