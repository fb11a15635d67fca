/*
 * Wraps a single vDevTrib amount for XML serialization. It is stored as a decimal and written
 * through its string twin with two decimals and a dot, whatever the thread's culture. Criar
 * followed by ComValorDevolucaoTributo builds it in one chain.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    public class gDevTrib
    {
        [XmlIgnore]
        public decimal vDevTrib { get; set; }

        [XmlElement(ElementName = "vDevTrib")]
        public string stringvDevTrib
        {
            get => vDevTrib.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => vDevTrib = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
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
