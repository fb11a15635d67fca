/*
 * Carries one presumed-credit entry with a code, a rate and two amounts, built through Criar and
 * chained Com setters, with each decimal shown to the serializer as a fixed two-decimal string.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    using System.Globalization;
    using System.Xml.Serialization;

    public class gIBSCredPres
    {
        /// <summary>
        /// Written as a plain integer with no padding, unlike the string-formatted decimals below.
        /// </summary>
        [XmlElement(ElementName = "cCredPres")]
        public int cCredPres { get; set; }

        [XmlIgnore]
        public decimal pCredPres { get; set; }

        [XmlElement(ElementName = "pCredPres")]
        public string stringpCredPres
        {
            // A rate of 2.5 is written as "2.50"; a value with more decimals is rounded to two.
            get => pCredPres.ToString("F2", CultureInfo.InvariantCulture);
            set => pCredPres = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vCredPres { get; set; }

        [XmlElement(ElementName = "vCredPres")]
        public string stringvCredPres
        {
            get => vCredPres.ToString("F2", CultureInfo.InvariantCulture);
            set => vCredPres = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vCredPresCondSus { get; set; }

        [XmlElement(ElementName = "vCredPresCondSus")]
        public string stringvCredPresCondSus
        {
            // Returns null for zero or negative amounts so the element is left out: 0 is omitted,
            // while 15.2 is written as "15.20". The setter runs only on reading, when the element
            // exists.
            get => vCredPresCondSus > 0 ? vCredPresCondSus.ToString("F2", CultureInfo.InvariantCulture) : null;
            set => vCredPresCondSus = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gIBSCredPres Criar()
        {
            return new gIBSCredPres();
        }

        public gIBSCredPres ComCodigoCreditoPresumido(int codigoCreditoPresumido)
        {
            cCredPres = codigoCreditoPresumido;
            return this;
        }

        public gIBSCredPres ComPercentualCreditoPresumido(decimal percentualCreditoPresumido)
        {
            pCredPres = percentualCreditoPresumido;
            return this;
        }

        public gIBSCredPres ComValorCreditoPresumido(decimal valorCreditoPresumido)
        {
            vCredPres = valorCreditoPresumido;
            return this;
        }

        /// <summary>
        /// Passing zero here has the same effect as never calling it.
        /// </summary>
        public gIBSCredPres ComValorCreditoPresumidoCondicaoSuspensiva(decimal valorCreditoPresumidoCondicaoSuspensiva)
        {
            vCredPresCondSus = valorCreditoPresumidoCondicaoSuspensiva;
            return this;
        }
    }
}
