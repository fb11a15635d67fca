/*
 * Maps one ICMS70 tax group to and from XML through XmlSerializer. Each numeric value lives in an
 * ignored typed property, and a paired string property is the one actually serialized. Its getter
 * formats the value with the invariant culture at a fixed number of decimals, and its setter
 * parses the text back while reading. Many getters return null when their value is zero, negative
 * or gated by another field, and XmlSerializer then leaves that element out. Optional values can
 * therefore be left at their default 0.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS70
    {

        /// <summary>
        /// A new instance starts with orig 0 and CST 70, so only the remaining fields need setting
        /// before serialization.
        /// </summary>
        public ICMS70()
        {
            orig = 0;
            CST = 70;

        }

        [XmlElement(ElementName = "orig")]
        public int orig { get; set; }
        [XmlIgnore]
        public int CST { get; set; }
        [XmlElement(ElementName = "CST")]
        public string stringCST { get { return CST.ToString("00"); } set { CST = int.Parse(value); } }
        [XmlElement(ElementName = "modBC")]
        public int modBC { get; set; }
        [XmlIgnore]
        public decimal pRedBC { get; set; }
        [XmlElement(ElementName = "pRedBC")]
        public string stringPRedBC { get { return pRedBC.ToString("F4", CultureInfo.InvariantCulture); } set { pRedBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vBC { get; set; }

        /// <summary>
        /// vBC, pICMS and vICMS have no null branch, so they always appear; 0 is written as "0.00".
        /// </summary>
        [XmlElement(ElementName = "vBC")]
        public string stringVBC { get { return vBC.ToString("F2", CultureInfo.InvariantCulture); } set { vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pICMS { get; set; }
        [XmlElement(ElementName = "pICMS")]
        public string stringPICMS { get { return pICMS.ToString("F2", CultureInfo.InvariantCulture); } set { pICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vICMS { get; set; }
        [XmlElement(ElementName = "vICMS")]
        public string stringVICMS { get { return vICMS.ToString("F2", CultureInfo.InvariantCulture); } set { vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vBCFCP { get; set; }
        /// <summary>
        /// Written only when both vBCFCP and pFCP are positive. For example, vBCFCP 100 with pFCP 0
        /// is omitted.
        /// </summary>
        [XmlElement(ElementName = "vBCFCP")]
        public string stringVBCFCP { get { return (vBCFCP > 0 && pFCP > 0) ? vBCFCP.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vBCFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pFCP { get; set; }
        [XmlElement(ElementName = "pFCP")]
        public string stringPFCP { get { return (pFCP > 0) ? pFCP.ToString("F2", CultureInfo.InvariantCulture) : null; } set { pFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vFCP { get; set; }
        /// <summary>
        /// The gate checks pFCP rather than vFCP. With pFCP 2 and vFCP 0 the output is "0.00", and
        /// with pFCP 0 any vFCP is dropped, even one that was read in from XML.
        /// </summary>
        [XmlElement(ElementName = "vFCP")]
        public string stringVFCP { get { return (pFCP > 0) ? vFCP.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }

        [XmlElement(ElementName = "modBCST")]
        public int modBCST { get; set; }
        [XmlIgnore]
        public decimal pMVAST { get; set; }
        /// <summary>
        /// Emitted only when modBCST equals 4 and pMVAST is nonzero. Under any other modBCST the
        /// percentage is dropped, whatever its value.
        /// </summary>
        [XmlElement(ElementName = "pMVAST")]
        public string stringPMVAST { get { return (pMVAST != 0 && modBCST == 4) ? pMVAST.ToString("F2", CultureInfo.InvariantCulture) : null; } set { pMVAST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pRedBCST { get; set; }
        /// <summary>
        /// Uses != 0, so a negative reduction would still be written, unlike the &gt; 0 gates used
        /// for the FCP fields.
        /// </summary>
        [XmlElement(ElementName = "pRedBCST")]
        public string stringPRedBCST { get { return (pRedBCST != 0) ? pRedBCST.ToString("F4", CultureInfo.InvariantCulture) : null; } set { pRedBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vBCST { get; set; }
        /// <summary>
        /// vBCST, pICMSST and vICMSST are always written, and modBCST is a plain int, so it is
        /// always written too.
        /// </summary>
        [XmlElement(ElementName = "vBCST")]
        public string stringVBCST { get { return vBCST.ToString("F2", CultureInfo.InvariantCulture); } set { vBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pICMSST { get; set; }
        [XmlElement(ElementName = "pICMSST")]
        public string stringPICMSST { get { return pICMSST.ToString("F2", CultureInfo.InvariantCulture); } set { pICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vICMSST { get; set; }
        [XmlElement(ElementName = "vICMSST")]
        public string stringVICMSST { get { return vICMSST.ToString("F2", CultureInfo.InvariantCulture); } set { vICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }


        [XmlIgnore]
        public decimal vBCFCPST { get; set; }
        /// <summary>
        /// The ST-side FCP trio follows the same rules as vBCFCP, pFCP and vFCP, with pFCPST as the
        /// controlling value.
        /// </summary>
        [XmlElement(ElementName = "vBCFCPST")]
        public string stringVBCFCPST { get { return (vBCFCPST > 0 && pFCPST > 0) ? vBCFCPST.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vBCFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pFCPST { get; set; }
        [XmlElement(ElementName = "pFCPST")]
        public string stringPFCPST { get { return (pFCPST > 0) ? pFCPST.ToString("F2", CultureInfo.InvariantCulture) : null; } set { pFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vFCPST { get; set; }
        [XmlElement(ElementName = "vFCPST")]
        public string stringVFCPST { get { return (pFCPST > 0) ? vFCPST.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vICMSDeson { get; set; }
        /// <summary>
        /// Only positive amounts are written, so a negative vICMSDeson disappears from the output.
        /// </summary>
        [XmlElement(ElementName = "vICMSDeson")]
        public string stringVICMSDeson { get { return (vICMSDeson > 0) ? vICMSDeson.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vICMSDeson = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public int motDesICMS { get; set; }
        [XmlElement(ElementName = "motDesICMS")]
        public string stringMotDesICMS { get { return (motDesICMS != 0) ? motDesICMS.ToString(CultureInfo.InvariantCulture) : null; } set { motDesICMS = int.Parse(value); } }
        [XmlIgnore]
        public int indDeduzDeson { get; set; }
        /// <summary>
        /// The gate checks motDesICMS, not indDeduzDeson. When motDesICMS is 9, an indDeduzDeson of
        /// 0 is still written as "0", and when motDesICMS is 0 the indicator is never written.
        /// </summary>
        [XmlElement(ElementName = "indDeduzDeson")]
        public string stringIndDeduzDeson { get { return (motDesICMS != 0) ? indDeduzDeson.ToString(CultureInfo.InvariantCulture) : null; } set { indDeduzDeson = int.Parse(value); } }

        [XmlIgnore]
        public decimal vICMSSTDeson { get; set; }
        [XmlElement(ElementName = "vICMSSTDeson")]
        public string stringVICMSSTDeson { get { return (vICMSSTDeson > 0) ? vICMSSTDeson.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vICMSSTDeson = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public int motDesICMSST { get; set; }
        /// <summary>
        /// motDesICMSST is written when it is nonzero, independently of whether vICMSSTDeson is
        /// positive.
        /// </summary>
        [XmlElement(ElementName = "motDesICMSST")]
        public string stringmotDesICMSST { get { return (motDesICMSST != 0) ? motDesICMSST.ToString(CultureInfo.InvariantCulture) : null; } set { motDesICMSST = int.Parse(value); } }
    }
}
