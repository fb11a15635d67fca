/*
 * Identifies a document inside a container by its series and number, with an optional unidRat
 * quantity.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Aquaviarios
{
    public class InfNFAquav
    {
        [XmlElement(ElementName = "serie")]
        public string serie { get; set; }

        [XmlElement(ElementName = "nDoc")]
        public string nDoc { get; set; }

        [XmlIgnore]
        public decimal unidRat { get; set; }

        [XmlElement(ElementName = "unidRat")]
        public string stringunidRat
        {
            // unidRat is written only when above zero, as two invariant decimals, so 2.5 gives
            // "2.50".
            get { return unidRat > 0 ? unidRat.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { unidRat = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
