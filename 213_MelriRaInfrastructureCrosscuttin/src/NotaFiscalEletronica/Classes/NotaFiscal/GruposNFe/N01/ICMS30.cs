/*
 * Maps one item's ICMS tax group with code 30 to and from NF-e XML through XmlSerializer. Each
 * typed value sits in an [XmlIgnore] property, and a paired string property is what the serializer
 * actually reads and writes. That string property's getter formats the value with the invariant
 * culture, or returns null so the element is left out, and its setter parses the element text back
 * into the typed value. Several getters look at a second property, so which optional elements
 * appear depends on the combination of values set, not on each value alone.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS30
    {
        /// <summary>
        /// Defaults give origin 0 and CST 30; a deserialized CST element overwrites the 30 with
        /// whatever code it holds.
        /// </summary>
        public ICMS30()
        {
            orig = 0;
            CST = 30;
        }

        [XmlElement(ElementName = "orig")]
        public int orig { get; set; }

        [XmlIgnore]
        public int CST { get; set; }

        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            // The "00" format keeps two digits, so a CST of 0 is written as "00"; the setter uses
            // int.Parse with the current culture.
            get { return CST.ToString("00"); }
            set { CST = int.Parse(value); }
        }

        [XmlElement(ElementName = "modBCST")]
        public int modBCST { get; set; }

        [XmlIgnore] public decimal pMVAST { get; set; }
        [XmlElement(ElementName = "pMVAST")]
        public string stringPMVAST
        {
            // Written only when the rate is nonzero and modBCST is 4: modBCST 4 with pMVAST 40
            // gives "40.00", while the same rate with modBCST 5 is left out.
            get { return pMVAST == decimal.Zero ? null : modBCST == 4 ? pMVAST.ToString("F2", CultureInfo.InvariantCulture) : null; }
            // AllowDecimalPoint alone accepts only digits and a dot, so text with a sign, spaces
            // or a thousands separator throws FormatException; every decimal setter in the class
            // parses this way.
            set { pMVAST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore] public decimal pRedBCST { get; set; }
        [XmlElement(ElementName = "pRedBCST")]
        public string stringPRedBCST
        {
            // Uses four decimals, unlike the other rates, so 41.5 is written as "41.5000"; zero
            // leaves the element out.
            get { return pRedBCST == decimal.Zero ?  null : pRedBCST.ToString("F4", CultureInfo.InvariantCulture); }
            set { pRedBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vBCST { get; set; }

        [XmlElement(ElementName = "vBCST")]
        public string stringVBCST
        {
            // Always written, so an unset base appears as "0.00"; the same holds for pICMSST and
            // vICMSST below.
            get { return vBCST.ToString("F2", CultureInfo.InvariantCulture); }
            set { vBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore] public decimal pICMSST { get; set; }
        [XmlElement(ElementName = "pICMSST")]
        public string stringPICMSST
        {
            get { return pICMSST.ToString("F2", CultureInfo.InvariantCulture); }
            set { pICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSST { get; set; }

        [XmlElement(ElementName = "vICMSST")]
        public string stringVICMSST
        {
            get { return vICMSST.ToString("F2", CultureInfo.InvariantCulture); }
            set { vICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore] public decimal vBCFCPST { get; set; }

        [XmlElement(ElementName = "vBCFCPST")]
        public string stringVBCFCPST
        {
            // Needs both the base and pFCPST to be positive, so a base set without a rate is
            // dropped.
            get { return vBCFCPST > 0 && pFCPST > 0 ? vBCFCPST.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vBCFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore] public decimal pFCPST { get; set; }

        [XmlElement(ElementName = "pFCPST")]
        public string stringPFCPST
        {
            get { return pFCPST > 0 ? pFCPST.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { pFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore] public decimal vFCPST { get; set; }

        [XmlElement(ElementName = "vFCPST")]
        public string stringVFCPST
        {
            // Gated on the rate rather than on its own value: with pFCPST 2 and vFCPST 0 the
            // element is still written, as "0.00".
            get { return pFCPST > 0 ? vFCPST.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSDeson { get; set; }

        [XmlElement(ElementName = "vICMSDeson")]
        public string stringVICMSDeson
        {
            // Only positive amounts are written.
            get { return vICMSDeson > decimal.Zero ? vICMSDeson.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vICMSDeson = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public int motDesICMS { get; set; }

        [XmlElement(ElementName = "motDesICMS")]
        public string stringMotDesICMS
        {
            get { return motDesICMS == 0 ? null : motDesICMS.ToString(CultureInfo.InvariantCulture); }
            set { motDesICMS = int.Parse(value); }
        }

        [XmlIgnore]
        public int indDeduzDeson { get; set; }

        [XmlElement(ElementName = "indDeduzDeson")]
        public string stringIndDeduzDeson
        {
            // Keyed to motDesICMS, not to its own value, so an indDeduzDeson of 0 is written as
            // "0" whenever a reason code is present, and it is dropped together with the reason.
            get { return motDesICMS == 0 ? null : indDeduzDeson.ToString(CultureInfo.InvariantCulture); }
            set { indDeduzDeson = int.Parse(value); }
        }
    }
}
