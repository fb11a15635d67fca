/*
 * Maps the ICMS group with code 51 to and from NF-e XML. Typed values sit in [XmlIgnore]
 * properties, and paired string properties are what XmlSerializer writes, returning null to leave
 * an element out. The base, rates, operation, deferral and tax amounts are always written, zero
 * included. The modBC element depends on whether modBC was ever assigned, and the FCP elements
 * depend on the FCP rate being positive.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS51
    {
        public ICMS51()
        {
            orig = 0;
            // Defaults give origin 0 and CST 51; modBC is not assigned here, so a new instance
            // writes no modBC element.
            CST = 51; 
        }

        [XmlElement(ElementName = "orig")]
        public int orig { get; set; }

        [XmlIgnore]
        public int CST { get; set; }

        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get { return CST.ToString("00");}
            set { CST = int.Parse(value); }
        }

        [XmlIgnore]
        public int modBC
        {
            get { return _modBC; }
            set
            {
                // Any assignment, including 0, sets the flag, and nothing in this class clears it
                // again.
                _modBCSetado = true;
                _modBC = value;
            }
        }
        private int _modBC;
        /// <summary>
        /// Tracks whether modBC was assigned, since 0 is both the int default and a value a caller
        /// can assign.
        /// </summary>
        private bool _modBCSetado;

        [XmlElement(ElementName = "modBC")]
        public string stringModBC
        {
            // Null until modBC is assigned; after modBC = 0 the element is written as "0". Parsing
            // goes through the modBC setter too, so a deserialized modBC is written back out.
            get { return _modBCSetado ? modBC.ToString(CultureInfo.InvariantCulture) : null; }
            set { modBC = int.Parse(value); }
        }

        [XmlIgnore]
        public decimal pRedBC { get; set; }

        [XmlElement(ElementName = "pRedBC")]
        public string stringPRedBC
        {
            // Always written, so no reduction appears as "0.00".
            get { return pRedBC.ToString("F2", CultureInfo.InvariantCulture); }
            set { pRedBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
        
        [XmlElement(ElementName = "cBenefRBC")]
        public string cBenefRBC { get; set; }

        [XmlIgnore]
        public decimal vBC { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            // Always written with two decimals: 1234.567 becomes "1234.57". The same holds for
            // pICMS, vICMSOp, vICMSDif and vICMS.
            get { return vBC.ToString("F2", CultureInfo.InvariantCulture); }
            set { vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pICMS { get; set; }

        [XmlElement(ElementName = "pICMS")]
        public string stringPICMS
        {
            get { return pICMS.ToString("F2", CultureInfo.InvariantCulture); }
            set { pICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSOp { get; set; }

        [XmlElement(ElementName = "vICMSOp")]
        public string stringVICMSOp
        {
            get { return vICMSOp.ToString("F2", CultureInfo.InvariantCulture); }
            set { vICMSOp = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pDif { get; set; }

        [XmlElement(ElementName = "pDif")]
        public string stringPDif
        {
            // Uses four decimals here, so 33.33 is written as "33.3300", while the neighbouring
            // amounts use two.
            get { return pDif.ToString("F4", CultureInfo.InvariantCulture); }
            set { pDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSDif { get; set; }

        [XmlElement(ElementName = "vICMSDif")]
        public string stringVICMSDif
        {
            get { return vICMSDif.ToString("F2", CultureInfo.InvariantCulture); }
            set { vICMSDif = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMS { get; set; }

        [XmlElement(ElementName = "vICMS")]
        public string stringVICMS
        {
            get { return vICMS.ToString("F2", CultureInfo.InvariantCulture); }
            set { vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }


        [XmlIgnore]
        public decimal vBCFCP { get; set; }

        [XmlElement(ElementName = "vBCFCP")]
        public string stringVBCFCP
        {
            // Requires both the rate and the base to be positive, so a base without a rate is
            // dropped.
            get { return pFCP > 0 && vBCFCP > 0 ? vBCFCP.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vBCFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pFCP { get; set; }

        [XmlElement(ElementName = "pFCP")]
        public string stringPFCP
        {
            get { return pFCP > 0 ? pFCP.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { pFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vFCP { get; set; }

        [XmlElement(ElementName = "vFCP")]
        public string stringVFCP
        {
            // Gated on pFCP only, so with pFCP 2 and vFCP 0 the element is still written, as
            // "0.00".
            get { return pFCP > 0 ? vFCP.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vFCP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
