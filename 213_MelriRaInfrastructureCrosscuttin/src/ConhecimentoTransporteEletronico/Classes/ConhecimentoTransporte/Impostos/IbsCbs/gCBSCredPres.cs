/*
 * Carries one presumed-credit group (cCredPres, pCredPres, vCredPres and optional
 * vCredPresCondSus) for XML serialization. Each decimal lives in an XmlIgnore property and is
 * written through a string twin in invariant-culture, two-decimal form. Criar and the Com...
 * methods fill the same instance and return it for chaining.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    public class gCBSCredPres
    {
        /// <summary>
        /// Unlike the decimal fields, this is written directly as an int, so 0 still produces a
        /// cCredPres element.
        /// </summary>
        [XmlElement(ElementName = "cCredPres")]
        public int cCredPres { get; set; }

        [XmlIgnore]
        public decimal pCredPres { get; set; }

        [XmlElement(ElementName = "pCredPres")]
        public string stringpCredPres
        {
            get => pCredPres.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            // Parsing allows only digits and one decimal point. A sign, a thousands separator or
            // surrounding spaces make decimal.Parse throw FormatException, and a null value throws
            // ArgumentNullException.
            set => pCredPres = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vCredPres { get; set; }

        [XmlElement(ElementName = "vCredPres")]
        public string stringvCredPres
        {
            get => vCredPres.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => vCredPres = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vCredPresCondSus { get; set; }

        [XmlElement(ElementName = "vCredPresCondSus")]
        public string stringvCredPresCondSus
        {
            // Zero or negative values return null, so XmlSerializer leaves out the
            // vCredPresCondSus element entirely; e.g. 0 gives no element and 15.5 gives "15.50".
            get => vCredPresCondSus <= 0 ? null : vCredPresCondSus.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => vCredPresCondSus = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static gCBSCredPres Criar()
        {
            return new gCBSCredPres();
        }

        public gCBSCredPres ComCodigoCreditoPresumido(int codigoCreditoPresumido)
        {
            cCredPres = codigoCreditoPresumido;
            return this;
        }

        public gCBSCredPres ComPercentualCreditoPresumido(decimal percentualCreditoPresumido)
        {
            pCredPres = percentualCreditoPresumido;
            return this;
        }

        public gCBSCredPres ComValorCreditoPresumido(decimal valorCreditoPresumido)
        {
            vCredPres = valorCreditoPresumido;
            return this;
        }

        public gCBSCredPres ComValorCreditoPresumidoCondicaoSuspensiva(decimal valorCreditoPresumidoCondicaoSuspensiva)
        {
            vCredPresCondSus = valorCreditoPresumidoCondicaoSuspensiva;
            return this;
        }
    }
}
