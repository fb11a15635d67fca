/*
 * Describes shared rail traffic: respFat and ferrEmi as plain integers, the freight value, the
 * origin CTe key and the railways involved. Each FerroEnv is written as a repeated ferroEnv
 * element.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Ferroviarios
{
    public class TrafMut
    {
        [XmlElement(ElementName = "respFat")]
        public int respFat { get; set; }

        [XmlElement(ElementName = "ferrEmi")]
        public int ferrEmi { get; set; }

        [XmlIgnore]
        public decimal vFrete { get; set; }

        [XmlElement(ElementName = "vFrete")]
        public string stringvFrete
        {
            // vFrete is always written, "0.00" included, unlike the amount fields that skip zero.
            get { return vFrete.ToString("F2", CultureInfo.InvariantCulture); }
            set { vFrete = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "chCTeFerroOrigem")]
        public string chCTeFerroOrigem { get; set; }

        [XmlElement(ElementName = "ferroEnv")]
        public List<FerroEnv> FerroEnv { get; set; }
    }
}
