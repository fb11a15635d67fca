/*
 * Holds the ICMS10 group. After the plain ICMS amounts it adds FCP values, then the ST fields
 * (modBCST, MVA, base reduction, base, rate and value), then the ST FCP values. Each number lives
 * in an [XmlIgnore] property, with a paired string property that formats it for XmlSerializer or
 * parses it back. Optional elements return null from their getter so the serializer drops them.
 * Some getters test other fields, so changing one field such as pFCP, pFCPST or modBCST can add or
 * remove several elements at once.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS10
    {

        public ICMS10()
        {
            this.orig = 0;
            // CST starts at 10, which is written as "10".
            this.CST = 10;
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
        public decimal vBC { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get { return vBC.ToString("F2", CultureInfo.InvariantCulture); }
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
                // Both the FCP rate and the FCP base must be positive. For example, pFCP 2 with
                // vBCFCP 0 drops vBCFCP, but pFCP and vFCP are still written.
                if (pFCP <= 0 || vBCFCP <= 0) return null;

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
                // vFCP follows whether pFCP is present, not its own value. So pFCP 2 with vFCP 0
                // writes vFCP as "0.00".
                if (pFCP <= 0) return null;

                return vFCP.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.vFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// modBCST has no null path, so it is always written, as 0 if never set. It also decides
        /// whether pMVAST appears.
        /// </summary>
        [XmlElement(ElementName = "modBCST")]
        public int modBCST { get; set; }

        [XmlIgnore]
        public decimal pMVAST { get; set; }

        [XmlElement(ElementName = "pMVAST")]
        public string stringPMVAST
        {
            get
            {
                // MVA is written only when it is non-zero and modBCST is 4. For example, pMVAST 40
                // with modBCST 0 is dropped. The setter still takes any parsed value on read,
                // whatever modBCST holds.
                if (pMVAST == 0 || modBCST != 4) return null;
                return pMVAST.ToString("F2",CultureInfo.InvariantCulture);
            }

            set { this.pMVAST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pRedBCST { get; set; }

        [XmlElement(ElementName = "pRedBCST")]
        public string stringPRedBCST
        {
            get

            {
                // This is the only amount here with four decimals, so 33.3333m is written as
                // "33.3333". A zero value drops the element.
                if (pRedBCST == 0) return null;

                return pRedBCST.ToString("F4",CultureInfo.InvariantCulture);
            }
            set { this.pRedBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vBCST { get; set; }

        [XmlElement(ElementName = "vBCST")]
        public string stringVBCST
        {
            // vBCST, pICMSST and vICMSST are never dropped, so unset values are written as "0.00".
            get { return vBCST.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.vBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pICMSST { get; set; }

        [XmlElement(ElementName = "pICMSST")]
        public string stringPICMSST
        {
            get { return pICMSST.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.pICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSST { get; set; }

        [XmlElement(ElementName = "vICMSST")]
        public string stringVICMSST
        {
            get { return vICMSST.ToString("F2",CultureInfo.InvariantCulture); }
            set { this.vICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }


        [XmlIgnore]
        public decimal vBCFCPST { get; set; }

        [XmlElement(ElementName = "vBCFCPST")]
        public string stringVBCFCPST
        {
            get
            {
                // This uses the same two-condition rule as vBCFCP, applied to the ST FCP base and
                // rate.
                if (pFCPST <= 0 || vBCFCPST <= 0) return null;

                return vBCFCPST.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.vBCFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pFCPST { get; set; }

        [XmlElement(ElementName = "pFCPST")]
        public string stringPFCPST
        {
            get
            {
                if (pFCPST <= 0) return null;

                return pFCPST.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.pFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vFCPST { get; set; }

        [XmlElement(ElementName = "vFCPST")]
        public string stringVFCPST
        {
            get
            {
                // vFCPST depends on pFCPST, so it appears exactly when pFCPST does, even at
                // "0.00".
                if (pFCPST <= 0) return null;

                return vFCPST.ToString("F2",CultureInfo.InvariantCulture);
            }
            set { this.vFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
