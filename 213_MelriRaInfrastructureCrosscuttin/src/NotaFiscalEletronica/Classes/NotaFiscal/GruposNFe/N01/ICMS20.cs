/*
 * Holds the ICMS20 group: a base reduction percentage, the usual ICMS amounts, optional FCP values
 * and the desoneration fields. Values sit in [XmlIgnore] properties and reach XmlSerializer
 * through string accessors. These format in the invariant culture on write and parse back on read.
 * The desoneration fields depend on two conditions: vICMSDeson shows only when its own value is
 * positive. motDesICMS and indDeduzDeson both show only when motDesICMS is non-zero.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS20
    {
        public ICMS20()
        {
            orig = 0;
            // CST starts at 20.
            CST = 20;
        }

        [XmlElement(ElementName = "orig")]
        public int orig { get; set; }

        [XmlIgnore]
        public int CST { get; set; }

        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get { return CST.ToString("00"); }
            set { this.CST = int.Parse(value); }
        }

        [XmlElement(ElementName = "modBC")]
        public int modBC { get; set; }

        [XmlIgnore]
        public decimal pRedBC { get; set; }

        [XmlElement(ElementName = "pRedBC")]
        public string stringPRedBC
        {
            // pRedBC has no null path and is always written with two decimals, zero included.
            get { return pRedBC.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.pRedBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vBC { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get { return vBC.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pICMS { get; set; }

        [XmlElement(ElementName = "pICMS")]
        public string stringPICMS
        {
            get { return pICMS.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.pICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMS { get; set; }

        [XmlElement(ElementName = "vICMS")]
        public string stringVICMS
        {
            get { return vICMS.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vBCFCP { get; set; }

        [XmlElement(ElementName = "vBCFCP")]
        public string stringVBCFCP
        {
            get
            {
                // Both the base and the rate must be positive, as in ICMS10. For example, vBCFCP
                // 100 with pFCP 0 drops all three FCP elements.
                if (vBCFCP <= 0 || pFCP <= 0) return null;

                return vBCFCP.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.vBCFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pFCP { get; set; }

        [XmlElement(ElementName = "pFCP")]
        public string stringPFCP
        {
            get
            {
                if (pFCP <= 0) return null;

                return pFCP.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.pFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vFCP { get; set; }

        [XmlElement(ElementName = "vFCP")]
        public string stringVFCP
        {
            get
            {
                // vFCP depends on pFCP, not on its own value, so it appears exactly when pFCP
                // does.
                if (pFCP <= 0) return null;

                return vFCP.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.vFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSDeson { get; set; }

        [XmlElement(ElementName = "vICMSDeson")]
        public string stringVICMSDeson
        {
            get
            {
                // A zero or negative desoneration value drops the element.
                if (vICMSDeson > 0)
                    return vICMSDeson.ToString("F2",CultureInfo.InvariantCulture);
                return null;
            }
            set { this.vICMSDeson = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public int motDesICMS { get; set; }

        [XmlElement(ElementName = "motDesICMS")]
        public string stringMotDesICMS
        {
            get
            {
                // The value is written without padding, so 9 becomes "9". Zero, the default, drops
                // the element.
                if (motDesICMS != 0)
                    return motDesICMS.ToString(CultureInfo.InvariantCulture);
                return null;
            }
            set { this.motDesICMS = int.Parse(value); }
        }

        [XmlIgnore]
        public int indDeduzDeson { get; set; }

        [XmlElement(ElementName = "indDeduzDeson")]
        public string stringIndDeduzDeson
        {
            get
            {
                // This depends on motDesICMS, not on its own value. With motDesICMS 9 and
                // indDeduzDeson 0 the element is written as "0". With motDesICMS 0 it is dropped
                // even if indDeduzDeson is 1.
                if (motDesICMS != 0)
                    return indDeduzDeson.ToString(CultureInfo.InvariantCulture);
                return null;
            }
            set { this.indDeduzDeson = int.Parse(value); }
        }


    }
}
