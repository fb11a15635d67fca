/*
 * Mirrors gCBSCredPres for IBS with a cCredPres code plus the pCredPres, vCredPres and
 * vCredPresCondSus decimals. Each decimal is serialized through a string twin in invariant culture
 * with two decimals. The object is created by Criar, filled with chained Com calls and attached to
 * gIBSCBS through ComgIBSCredPres.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gIBSCredPres
    {
        [XmlElement(ElementName = "cCredPres")]
        public int cCredPres { get; set; }

        [XmlIgnore] public decimal pCredPres { get; set; }

        [XmlElement(ElementName = "pCredPres")]
        public string stringpCredPres
        {
            // A rate of 2.5 is written as "2.50"; unlike vCredPresCondSus, a zero rate still
            // produces an element.
            get => pCredPres.ToString("F2", CultureInfo.InvariantCulture);
            set => pCredPres = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore] public decimal vCredPres { get; set; }

        [XmlElement(ElementName = "vCredPres")]
        public string stringvCredPres
        {
            get => vCredPres.ToString("F2", CultureInfo.InvariantCulture);
            set => vCredPres = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore] public decimal vCredPresCondSus { get; set; }

        [XmlElement(ElementName = "vCredPresCondSus")]
        public string stringvCredPresCondSus
        {
            // Returns null for zero or less, so XmlSerializer leaves the element out and only
            // positive amounts are written.
            get => vCredPresCondSus <= 0 ? null : vCredPresCondSus.ToString("F2", CultureInfo.InvariantCulture);
            // Reading a value with a sign, grouping separator or spaces throws, because only
            // AllowDecimalPoint is permitted.
            set => vCredPresCondSus = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gIBSCredPres Criar()
        {
            return new gIBSCredPres();
        }

        public gIBSCredPres ComCodigoCreditoPresumido(int codigoCreditoPresumido)
        {
            // The code is stored without checks, and any int, including 0 or a negative, is
            // serialized as given.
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

        public gIBSCredPres ComValorCreditoPresumidoCondicaoSuspensiva(decimal valorCreditoPresumidoCondicaoSuspensiva)
        {
            vCredPresCondSus = valorCreditoPresumidoCondicaoSuspensiva;
            return this;
        }
    }
}
