/*
 * Shared middle class for variants that serialize vBC, pICMS and vICMS, in that order, after CST.
 * Each decimal sits in an XmlIgnore property, is written by a string twin with two decimals in the
 * invariant culture, and is mirrored by the matching Dacte override. The description and reduction
 * stay abstract for subclasses.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public abstract class ICMSBasicoTributado : ICMSBasico
    {
        [XmlIgnore]
        public override decimal ValorBaseCalculoDacte => ValorBaseCalculo;

        [XmlIgnore]
        public decimal ValorBaseCalculo { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringvBC
        {
            get => ValorBaseCalculo.ToString("F2", CultureInfo.InvariantCulture);
            // The setter accepts only digits and a decimal point; a sign or spaces throw
            // FormatException.
            set => ValorBaseCalculo = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public override decimal AliquotaIcmsDacte => PercentualIcms;

        [XmlIgnore]
        public decimal PercentualIcms { get; set; }

        [XmlElement(ElementName = "pICMS")]
        public string stringpICMS
        {
            get => PercentualIcms.ToString("F2", CultureInfo.InvariantCulture);
            set => PercentualIcms = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public override decimal ValorIcmsDacte => ValorIcms;

        [XmlIgnore]
        public decimal ValorIcms { get; set; }

        [XmlElement(ElementName = "vICMS")]
        public string stringvICMS
        {
            get => ValorIcms.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorIcms = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Returns the instance typed as ICMSBasicoTributado, so a chain started from
        /// ICMS00.Criar() yields the base type and needs a cast to get ICMS00 back.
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
