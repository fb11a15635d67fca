/*
 * Describes a billing invoice: number, original amount, discount and net amount. Each amount is
 * written with two invariant decimals, and only when it is above zero.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.Cobrancas
{
    public class Fat 
    {
        [XmlElement(ElementName = "nFat")]
        public string nFat { get; set; }

        [XmlIgnore]
        public decimal vOrig { get; set; }

        [XmlElement(ElementName = "vOrig")]
        public string stringvOrig
        {
            // Zero or negative values drop the element. With vOrig 100 and vDesc 0, only vOrig is
            // written, as "100.00".
            get { return vOrig > 0 ? vOrig.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vOrig = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vDesc { get; set; }

        [XmlElement(ElementName = "vDesc")]
        public string stringvDesc
        {
            get { return vDesc > 0 ? vDesc.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vDesc = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vLiq { get; set; }

        [XmlElement(ElementName = "vLiq")]
        public string stringvLiq
        {
            // vLiq is stored as given; nothing here derives it from vOrig minus vDesc.
            get { return vLiq > 0 ? vLiq.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vLiq = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
