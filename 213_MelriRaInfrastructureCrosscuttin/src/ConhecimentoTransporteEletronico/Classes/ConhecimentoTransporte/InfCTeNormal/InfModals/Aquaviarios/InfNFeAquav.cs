/*
 * Identifies a document inside a container by its key, with an optional unidRat quantity.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Aquaviarios
{
    public class InfNFeAquav 
    {
        [XmlElement(ElementName = "chave")]
        public string chave { get; set; }

        [XmlIgnore]
        public decimal unidRat { get; set; }

        [XmlElement(ElementName = "unidRat")]
        public string stringunidRat
        {
            // unidRat is left out when zero or negative; otherwise it is written in two-decimal
            // form, so 12 becomes "12.00".
            get { return unidRat > 0 ? unidRat.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { unidRat = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
