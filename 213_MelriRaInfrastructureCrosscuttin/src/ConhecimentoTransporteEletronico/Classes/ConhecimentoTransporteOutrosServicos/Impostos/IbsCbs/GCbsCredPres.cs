/*
 * Describes a CBS entry with a cCredPres code and the pCredPres, vCredPres and vCredPresCondSus
 * decimals for XmlSerializer. Each decimal reaches the XML as a two-decimal invariant string.
 * Instances come from Criar and are filled by chained Com calls, each of which returns the same
 * object.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gCBSCredPres
    {
        /// <summary>
        /// Serialized directly as an integer, so 0 is written when no code was set, because an int
        /// cannot be absent.
        /// </summary>
        [XmlElement(ElementName = "cCredPres")]
        public int cCredPres { get; set; }

        [XmlIgnore] public decimal pCredPres { get; set; }

        [XmlElement(ElementName = "pCredPres")]
        public string stringpCredPres
        {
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
            // Zero or a negative amount yields null, which XmlSerializer omits, so the element
            // appears only for a positive amount; for example, 15 becomes "15.00".
            get => vCredPresCondSus <= 0 ? null : vCredPresCondSus.ToString("F2", CultureInfo.InvariantCulture);
            // When the element is absent this setter is not called and the value stays 0, which
            // the getter omits again when the object is re-serialized.
            set => vCredPresCondSus = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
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
