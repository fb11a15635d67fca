/*
 * Maps the ICMS group with code 40 to and from XML using the same pattern: [XmlIgnore] typed
 * properties paired with string wrappers that XmlSerializer uses, where a null string leaves its
 * element out. Only the origin and CST are always written; the relief amount, its reason code and
 * the deduction flag are optional.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS40
    {
        public ICMS40()
        {
            orig = 0;
            // Defaults give origin 0 and CST 40, which a deserialized CST element replaces.
            CST = 40;
        }

        [XmlElement(ElementName = "orig")]
        public int orig { get; set; }

        [XmlIgnore]
        public int CST { get; set; }

        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get { return CST.ToString("00"); }
            set { CST = int.Parse(value); }
        }


        [XmlIgnore]
        public decimal vICMSDeson { get; set; }

        [XmlElement(ElementName = "vICMSDeson")]
        public string stringVICMSDeson
        {
            // Zero or negative amounts leave the element out.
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
            // Present only while motDesICMS is nonzero, even when indDeduzDeson itself is 0.
            get { return motDesICMS == 0 ? null : indDeduzDeson.ToString(CultureInfo.InvariantCulture); }
            set { indDeduzDeson = int.Parse(value); }
        }
    }
}
