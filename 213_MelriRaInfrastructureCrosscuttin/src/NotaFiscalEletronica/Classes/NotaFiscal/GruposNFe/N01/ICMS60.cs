/*
 * Maps the ICMS group with code 60 to and from NF-e XML, using [XmlIgnore] typed properties and
 * string wrappers whose null result makes XmlSerializer leave the element out. Four retained-ST
 * elements depend on VersaoNotasTecnicas.GerarInformacaoNT2018005. That method is called again on
 * every getter read, so its result at serialization time decides whether those elements appear.
 * The FCP retained elements follow the pFCPSTRet rate, the effective-ICMS elements follow
 * pICMSEfet, and the origin and CST are always written.
 */
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS60
    {
        public ICMS60()
        {
            orig = 0;
            // Defaults give origin 0 and CST 60; a deserialized CST element replaces it.
            CST = 60; 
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
        public decimal vBCSTRet { get; set; }

        [XmlElement(ElementName = "vBCSTRet")]
        public string stringVBCSTRet
        {
            // Written only when GerarInformacaoNT2018005 returns true, and then even at zero, as
            // "0.00"; the same test gates pST, vICMSSubstituto and vICMSSTRet below.
            get { return !VersaoNotasTecnicas.GerarInformacaoNT2018005() ? null : vBCSTRet.ToString("F2", CultureInfo.InvariantCulture); }
            // AllowDecimalPoint alone admits only digits and a dot, so signed or grouped text
            // throws FormatException; every decimal setter here parses the same way.
            set { vBCSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pST { get; set; }

        [XmlElement(ElementName = "pST")]
        public string stringPST
        {
            get { return !VersaoNotasTecnicas.GerarInformacaoNT2018005() ? null : pST.ToString("F2", CultureInfo.InvariantCulture); }
            set { pST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSSubstituto { get; set; }

        [XmlElement(ElementName = "vICMSSubstituto")]
        public string stringVICMSSubstituto
        {
            get { return !VersaoNotasTecnicas.GerarInformacaoNT2018005() ? null : vICMSSubstituto.ToString("F2", CultureInfo.InvariantCulture); }
            set { vICMSSubstituto = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSSTRet { get; set; }

        [XmlElement(ElementName = "vICMSSTRet")]
        public string stringVICMSSTRet
        {
            get { return !VersaoNotasTecnicas.GerarInformacaoNT2018005() ? null : vICMSSTRet.ToString("F2", CultureInfo.InvariantCulture); }
            set { vICMSSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vBCFCPSTRet { get; set; }

        [XmlElement(ElementName = "vBCFCPSTRet")]
        public string stringVBCFCPSTRet
        {
            // Only the rate is checked, not the base itself, so pFCPSTRet 2 with vBCFCPSTRet 0
            // writes "0.00".
            get { return pFCPSTRet > 0 ? vBCFCPSTRet.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vBCFCPSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore] public decimal pFCPSTRet { get; set; }
        [XmlElement(ElementName = "pFCPSTRet")]
        public string stringPFCPSTRet
        {
            get { return pFCPSTRet > 0 ? pFCPSTRet.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { pFCPSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vFCPSTRet { get; set; }

        [XmlElement(ElementName = "vFCPSTRet")]
        public string stringVFCPSTRet
        {
            // Follows the rate alone, so a zero amount is still written while pFCPSTRet is
            // positive.
            get { return pFCPSTRet > 0 ? vFCPSTRet.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vFCPSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }


        [XmlIgnore] public decimal pRedBCEfet { get; set; }
        [XmlElement(ElementName = "pRedBCEfet")]
        public string stringPRedBCEfet
        {
            // Keyed to pICMSEfet rather than to its own value: a pICMSEfet of 18 with no reduction
            // writes "0.00", and a zero pICMSEfet drops the element even if a reduction is set.
            get { return pICMSEfet == decimal.Zero ? null : pRedBCEfet.ToString("F2", CultureInfo.InvariantCulture); }
            set { pRedBCEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vBCEfet { get; set; }

        [XmlElement(ElementName = "vBCEfet")]
        public string stringVBCEfet
        {
            // Needs both the base and pICMSEfet to be positive.
            get { return vBCEfet > 0 && pICMSEfet > 0 ? vBCEfet.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vBCEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal pICMSEfet { get; set; }
        [XmlElement(ElementName = "pICMSEfet")]
        public string stringPICMSEfet
        {
            // Zero leaves the element out, and this same test also controls pRedBCEfet above.
            get { return pICMSEfet == decimal.Zero ? null : pICMSEfet.ToString("F2", CultureInfo.InvariantCulture); }
            set { pICMSEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSEfet { get; set; }

        [XmlElement(ElementName = "vICMSEfet")]
        public string stringVICMSEfet
        {
            // Follows the rate alone, so with pICMSEfet positive a zero amount is still written,
            // as "0.00".
            get { return pICMSEfet > 0 ? vICMSEfet.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vICMSEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
