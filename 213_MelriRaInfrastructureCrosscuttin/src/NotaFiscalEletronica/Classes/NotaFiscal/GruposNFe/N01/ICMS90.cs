/*
 * Maps one ICMS90 tax group to and from XML through XmlSerializer. Typed values sit in ignored
 * properties, and paired string properties do the serialization: getters format with the invariant
 * culture and setters parse while reading. Most getters return null when their value is zero, or
 * when a controlling field is zero, so XmlSerializer omits that element. Compared with ICMS70,
 * many more elements here are conditional, including the base reduction and the whole ST block.
 * The block has deferral and effective FCP fields, but no ST desoneration fields.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS90
    {
        /// <summary>
        /// Starts with orig 0 and CST 70's counterpart value 90. "00" formatting writes it back as
        /// "90".
        /// </summary>
        public ICMS90()
        {
            orig = 0;
            CST = 90;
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
        public decimal vBC { get; set; }
        [XmlElement(ElementName = "vBC")]
        public string stringVBC { get { return vBC.ToString("F2", CultureInfo.InvariantCulture); } set { vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pRedBC { get; set; }
        /// <summary>
        /// Unlike the ICMS70 class, pRedBC here is omitted when it is 0 and written with four
        /// decimals otherwise: 33.3333m becomes "33.3333".
        /// </summary>
        [XmlElement(ElementName = "pRedBC")]
        public string stringPRedBC { get { return (pRedBC != 0) ? pRedBC.ToString("F4", CultureInfo.InvariantCulture) : null; } set { pRedBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        /// <summary>
        /// This is a plain string, so it is written verbatim when set and left out while it is
        /// null.
        /// </summary>
        [XmlElement(ElementName = "cBenefRBC")]
        public string cBenefRBC { get; set; }
        [XmlIgnore]
        public decimal pICMS { get; set; }
        [XmlElement(ElementName = "pICMS")]
        public string stringPICMS { get { return pICMS.ToString("F2", CultureInfo.InvariantCulture); } set { pICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vICMSOp { get; set; }
        /// <summary>
        /// vICMSOp, pDif and vICMSDif each appear only when their own value is nonzero. pDif uses
        /// F4, so 40m becomes "40.0000", while the two amounts use F2.
        /// </summary>
        [XmlElement(ElementName = "vICMSOp")]
        public string stringVICMSOp { get { return (vICMSOp != 0) ? vICMSOp.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vICMSOp = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pDif { get; set; }
        [XmlElement(ElementName = "pDif")]
        public string stringPDif { get { return (pDif != 0) ? pDif.ToString("F4", CultureInfo.InvariantCulture) : null; } set { pDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vICMSDif { get; set; }
        [XmlElement(ElementName = "vICMSDif")]
        public string stringVICMSDif { get { return (vICMSDif != 0) ? vICMSDif.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vICMSDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vICMS { get; set; }
        /// <summary>
        /// vICMS and pICMS have no null branch, so both always appear, even as "0.00".
        /// </summary>
        [XmlElement(ElementName = "vICMS")]
        public string stringVICMS { get { return vICMS.ToString("F2", CultureInfo.InvariantCulture); } set { vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vBCFCP { get; set; }
        [XmlElement(ElementName = "vBCFCP")]
        public string stringVBCFCP { get { return (vBCFCP > 0 && pFCP > 0) ? vBCFCP.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vBCFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pFCP { get; set; }
        [XmlElement(ElementName = "pFCP")]
        public string stringPFCP { get { return (pFCP > 0) ? pFCP.ToString("F2", CultureInfo.InvariantCulture) : null; } set { pFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vFCP { get; set; }
        /// <summary>
        /// This gate depends on pFCP, not on vFCP itself. A vFCP of 0 is written as "0.00" whenever
        /// pFCP is positive.
        /// </summary>
        [XmlElement(ElementName = "vFCP")]
        public string stringVFCP { get { return (pFCP > 0) ? vFCP.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal pFCPDif { get; set; }
        /// <summary>
        /// pFCPDif, vFCPDif and vFCPEfet are each gated only on their own value being positive, so
        /// any of them can appear without the others.
        /// </summary>
        [XmlElement(ElementName = "pFCPDif")]
        public string stringpFCPDif { get { return (pFCPDif > 0) ? pFCPDif.ToString("F2", CultureInfo.InvariantCulture) : null; } set { pFCPDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vFCPDif { get; set; }
        [XmlElement(ElementName = "vFCPDif")]
        public string stringvFCPDif { get { return (vFCPDif > 0) ? vFCPDif.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vFCPDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vFCPEfet { get; set; }
        [XmlElement(ElementName = "vFCPEfet")]
        public string stringvFCPEfet { get { return (vFCPEfet > 0) ? vFCPEfet.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vFCPEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public int modBCST { get; set; }
        /// <summary>
        /// modBCST is serialized only when vBCST is nonzero. With vBCST 0 the mode is dropped even
        /// if it was set or read as 4.
        /// </summary>
        [XmlElement(ElementName = "modBCST")]
        public string stringmodBCST { get { return (vBCST != 0) ? modBCST.ToString() : null; } set { modBCST = int.Parse(value); } }
        [XmlIgnore]
        public decimal pMVAST { get; set; }
        /// <summary>
        /// This checks modBCST directly, not vBCST. With modBCST 4, pMVAST 40 and vBCST 0, "40.00"
        /// is written while the modBCST element is omitted.
        /// </summary>
        [XmlElement(ElementName = "pMVAST")]
        public string stringPMVAST { get { return (pMVAST != 0 && modBCST == 4) ? pMVAST.ToString("F2", CultureInfo.InvariantCulture) : null; } set { pMVAST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pRedBCST { get; set; }
        /// <summary>
        /// Requires both pRedBCST and vBCST to be nonzero. A reduction of 20 is dropped while vBCST
        /// is 0.
        /// </summary>
        [XmlElement(ElementName = "pRedBCST")]
        public string stringPRedBCST { get { return (pRedBCST != 0 && vBCST != 0) ? pRedBCST.ToString("F4", CultureInfo.InvariantCulture) : null; } set { pRedBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vBCST { get; set; }
        /// <summary>
        /// vBCST, pICMSST and vICMSST are each checked separately for != 0. A nonzero vICMSST is
        /// therefore written even if vBCST is 0, and negative values pass these gates.
        /// </summary>
        [XmlElement(ElementName = "vBCST")]
        public string stringVBCST { get { return (vBCST != 0) ? vBCST.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal pICMSST { get; set; }
        [XmlElement(ElementName = "pICMSST")]
        public string stringPICMSST { get { return (pICMSST != 0) ? pICMSST.ToString("F2", CultureInfo.InvariantCulture) : null; } set { pICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vICMSST { get; set; }
        [XmlElement(ElementName = "vICMSST")]
        public string stringVICMSST { get { return (vICMSST != 0) ? vICMSST.ToString("F2", CultureInfo.InvariantCulture) : null; } set { vICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); } }


        [XmlIgnore]
        public decimal vBCFCPST { get; set; }
        /// <summary>
        /// As with the non-ST FCP trio, pFCPST must be positive for any of the three to appear, and
        /// vBCFCPST must also be positive itself.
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
        /// Positive amounts only; a zero or negative vICMSDeson leaves no element.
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
        /// This is keyed to motDesICMS, so the indicator is written, including as "0", exactly when
        /// a reason code is present. Setting only indDeduzDeson produces no element.
        /// </summary>
        [XmlElement(ElementName = "indDeduzDeson")]
        public string stringIndDeduzDeson { get { return (motDesICMS != 0) ? indDeduzDeson.ToString(CultureInfo.InvariantCulture) : null; } set { indDeduzDeson = int.Parse(value); } }
    }
}
