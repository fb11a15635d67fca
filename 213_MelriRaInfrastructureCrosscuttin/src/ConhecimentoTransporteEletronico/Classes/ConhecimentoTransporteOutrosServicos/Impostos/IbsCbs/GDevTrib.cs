/*
 * Wraps a single vDevTrib amount for XmlSerializer, written with two fixed decimals in invariant
 * culture. It is set through Criar followed by ComValorDevolucaoTributo and attached under gCBS,
 * gIBSUF or gIBSMun.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gDevTrib
    {
        [XmlIgnore] public decimal vDevTrib { get; set; }

        [XmlElement(ElementName = "vDevTrib")]
        public string stringvDevTrib
        {
            // Always written, so a zero amount appears as "0.00".
            get => vDevTrib.ToString("F2", CultureInfo.InvariantCulture);
            set => vDevTrib = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gDevTrib Criar()
        {
            return new gDevTrib();
        }

        public gDevTrib ComValorDevolucaoTributo(decimal valorDevolucaoTributo)
        {
            vDevTrib = valorDevolucaoTributo;
            return this;
        }
    }
}
