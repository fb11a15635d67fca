/*
 * Maps a tax group with three numeric values to and from XML through XmlSerializer, pairing each
 * XmlIgnore number with a string property that formats or parses its element text in invariant
 * culture. qBCMonoRet is written only when it is nonzero. The other elements are always written.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    public class ICMS61
    {
        /// <summary>
        /// Deserialization runs this constructor before applying elements, so CST starts at 61 and
        /// orig at 0.
        /// </summary>
        public ICMS61()
        {
            orig = 0;
            CST = 61;
        }

        [XmlElement(ElementName = "orig")]
        public int orig { get; set; }

        [XmlIgnore]
        public int CST { get; set; }
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                return CST.ToString("00");
            }
            set
            {
                CST = int.Parse(value);
            }
        }

        [XmlIgnore]
        public decimal qBCMonoRet { get; set; }
        [XmlElement(ElementName = "qBCMonoRet")]
        public string stringqBCMonoReten
        {
            get
            {
                // Returning null makes XmlSerializer leave the qBCMonoRet element out. A zero
                // quantity produces no element, while 2.5 produces "2.5000".
                if (qBCMonoRet != 0.00m)
                    return qBCMonoRet.ToString("F4", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                // When the element is absent this setter is never called, so qBCMonoRet keeps its
                // default of zero.
                qBCMonoRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal adRemICMSRet { get; set; }
        [XmlElement(ElementName = "adRemICMSRet")]
        public string stringADREMICMSRET
        {
            get
            {
                // Unlike qBCMonoRet, a zero here is still written, as "0.0000".
                return adRemICMSRet.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                adRemICMSRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vICMSMonoRet { get; set; }
        [XmlElement(ElementName = "vICMSMonoRet")]
        public string stringVICMSMONORET
        {
            get
            {
                return vICMSMonoRet.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vICMSMonoRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
