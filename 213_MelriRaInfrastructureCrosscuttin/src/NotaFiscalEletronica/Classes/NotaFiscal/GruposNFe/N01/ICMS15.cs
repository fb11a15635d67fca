/*
 * Holds the ICMS15 group, plus the ICMS container that has one property for each ICMS variant.
 * ICMS15 uses the same pairing of an [XmlIgnore] value with a string accessor as the other groups.
 * Quantities and ad rem rates are written with four decimals, and money values with two.
 * XmlSerializer reads the group through the container: each variant property maps to an element
 * named after its class, and a variant left null is not written. So the caller decides which
 * groups appear by setting those properties.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS15
    {

        public ICMS15()
        {
            orig = 0;
            // CST starts at 15.
            CST = 15;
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

        [XmlIgnore]
        public decimal qBCMono { get; set; }

        [XmlElement(ElementName = "qBCMono")]
        public string stringqBCMono
        {
            // Four decimals are used, so 10m is written as "10.0000". The element is written even
            // when the value is zero.
            get { return this.qBCMono.ToString("F4", CultureInfo.InvariantCulture); }
            set { this.qBCMono = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal adRemICMS { get; set; }

        [XmlElement(ElementName = "adRemICMS")]
        public string stringADREMICMS
        {
            get { return this.adRemICMS.ToString("F4", CultureInfo.InvariantCulture); }
            set { this.adRemICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSMono { get; set; }

        [XmlElement(ElementName = "vICMSMono")]
        public string stringVICMSMONO
        {
            // Money values use two decimals, so 12.5m is written as "12.50".
            get { return this.vICMSMono.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vICMSMono = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal qBCMonoReten { get; set; }

        [XmlElement(ElementName = "qBCMonoReten")]
        public string stringqBCMonoReten
        {
            get
            {
                // Only qBCMonoReten can be dropped. A zero quantity removes its element, but
                // adRemICMSReten and vICMSMonoReten below are still written, as "0.0000" and
                // "0.00" if never set.
                if (qBCMonoReten == 0) return null;
                return qBCMonoReten.ToString("F4", CultureInfo.InvariantCulture);
            }
            set { this.qBCMonoReten = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal adRemICMSReten { get; set; }

        [XmlElement(ElementName = "adRemICMSReten")]
        public string stringADREMICMSRETEN
        {
            // This has no zero check, unlike qBCMonoReten above.
            get { return this.adRemICMSReten.ToString("F4", CultureInfo.InvariantCulture); }
            set { this.adRemICMSReten = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vICMSMonoReten { get; set; }

        [XmlElement(ElementName = "vICMSMonoReten")]
        public string stringvICMSMONORETEN
        {
            get { return this.vICMSMonoReten.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vICMSMonoReten = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }

    /// <summary>
    /// Container for the ICMS group. Each property is one variant element, and XmlSerializer writes
    /// only the ones that are not null, each under the element name given here.
    /// </summary>
    public class ICMS
    {
        [XmlElement(ElementName = "ICMS00")]
        public ICMS00 Icms00 { get; set; }

        [XmlElement(ElementName = "ICMS02")]
        public ICMS02 Icms02 { get; set; }

        [XmlElement(ElementName = "ICMS10")]
        public ICMS10 Icms10 { get; set; }

        [XmlElement(ElementName = "ICMS15")]
        public ICMS15 Icms15 { get; set; }

        [XmlElement(ElementName = "ICMS20")]
        public ICMS20 Icms20 { get; set; }

        [XmlElement(ElementName = "ICMS30")]
        public ICMS30 Icms30 { get; set; }

        [XmlElement(ElementName = "ICMS40")]
        public ICMS40 Icms40 { get; set; }

        [XmlElement(ElementName = "ICMS51")]
        public ICMS51 Icms51 { get; set; }

        [XmlElement(ElementName = "ICMS53")]
        public ICMS53 Icms53 { get; set; }

        [XmlElement(ElementName = "ICMS60")]
        public ICMS60 Icms60 { get; set; }

        [XmlElement(ElementName = "ICMS61")]
        public ICMS61 Icms61 { get; set; }

        [XmlElement(ElementName = "ICMS70")]
        public ICMS70 Icms70 { get; set; }

        [XmlElement(ElementName = "ICMS90")]
        public ICMS90 Icms90 { get; set; }

        [XmlElement(ElementName = "ICMSPart")]
        public ICMSPart IcmsPart { get; set; }

        [XmlElement(ElementName = "ICMSST")]
        public ICMSST IcmsST { get; set; }

        [XmlElement(ElementName = "ICMSSN101")]
        public ICMSSN101 IcmsSN101 { get; set; }

        [XmlElement(ElementName = "ICMSSN102")]
        public ICMSSN102 IcmsSN102 { get; set; }

        [XmlElement(ElementName = "ICMSSN201")]
        public ICMSSN201 IcmsSN201 { get; set; }

        [XmlElement(ElementName = "ICMSSN202")]
        public ICMSSN202 IcmsSN202 { get; set; }

        [XmlElement(ElementName = "ICMSSN500")]
        public ICMSSN500 IcmsSN500 { get; set; }

        [XmlElement(ElementName = "ICMSSN900")]
        public ICMSSN900 IcmsSN900 { get; set; }
    }
}
