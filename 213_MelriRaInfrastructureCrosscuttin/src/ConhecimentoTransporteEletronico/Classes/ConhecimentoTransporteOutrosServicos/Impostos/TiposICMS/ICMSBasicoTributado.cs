/*
 * Abstract base for ICMS variants that carry a base amount, a rate and a tax amount, serialized as
 * vBC, pICMS and vICMS through two-decimal invariant strings. It feeds the Dacte overrides
 * inherited from ICMSBasico straight from those three properties, so the Dacte values and the XML
 * come from the same fields. The Com methods set a value and return the same object typed as
 * ICMSBasicoTributado.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS
{
    public abstract class ICMSBasicoTributado : ICMSBasico
    {
        [XmlIgnore] public override decimal ValorBaseCalculoDacte => ValorBaseCalculo;

        [XmlIgnore] public decimal ValorBaseCalculo { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringvBC
        {
            get => ValorBaseCalculo.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            // Parses with NumberFormatInfo.InvariantInfo, which reads the same way as the
            // invariant culture used for writing, so "1234.50" round-trips to 1234.5.
            set => ValorBaseCalculo = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore] public override decimal AliquotaIcmsDacte => PercentualIcms;
        [XmlIgnore] public decimal PercentualIcms { get; set; }

        [XmlElement(ElementName = "pICMS")]
        public string stringpICMS
        {
            get => PercentualIcms.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => PercentualIcms = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore] public override decimal ValorIcmsDacte => ValorIcms;
        [XmlIgnore] public decimal ValorIcms { get; set; }

        [XmlElement(ElementName = "vICMS")]
        public string stringvICMS
        {
            get => ValorIcms.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => ValorIcms = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Returns the base type, so a chain that starts here can only continue with members
        /// declared on ICMSBasicoTributado or above.
        /// </summary>
        public ICMSBasicoTributado ComValorBaseCalculo(decimal valorBaseCalculo)
        {
            ValorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public ICMSBasicoTributado ComPercentualIcms(decimal percentualIcms)
        {
            PercentualIcms = percentualIcms;
            return this;
        }

        public ICMSBasicoTributado ComValorIcms(decimal valorIcms)
        {
            ValorIcms = valorIcms;
            return this;
        }
    }
}
