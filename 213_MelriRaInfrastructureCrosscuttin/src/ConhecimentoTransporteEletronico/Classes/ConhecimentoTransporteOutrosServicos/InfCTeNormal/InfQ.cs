/*
 * Holds the cargo quantity, which is always written with four decimals.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public class InfQ
    {
        [XmlIgnore]
        public decimal Quantidade { get; set; }

        [XmlElement(ElementName = "qCarga")]
        public string stringqCarga
        {
            // A value of 12.5 becomes "12.5000", 1.23456 rounds to "1.2346", and zero is still
            // written as "0.0000". Parsing accepts only digits and a decimal point.
            get { return Quantidade.ToString("F4", CultureInfo.InvariantCulture); }
            set { Quantidade = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static InfQ Criar()
        {
            return new InfQ();
        }

        public InfQ ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return this;
        }
    }
}
