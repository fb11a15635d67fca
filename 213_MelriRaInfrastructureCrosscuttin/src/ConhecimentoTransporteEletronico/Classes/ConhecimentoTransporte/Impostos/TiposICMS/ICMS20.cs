/*
 * Models the CST "20" ICMS group, whose XML carries pRedBC, vBC, pICMS and vICMS, in that
 * declaration order, after the inherited CST element. Each decimal is stored in an XmlIgnore
 * property and exposed through a string twin that writes two decimals with the invariant culture
 * and parses only unsigned dotted numbers. The Dacte overrides return the same stored values, so
 * what is shown matches what is serialized. Criar and the Com... methods fill one instance and
 * return it typed as ICMS20 for chaining.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public class ICMS20 : ICMSBasico
    {
        public ICMS20()
        {
            // Set here so every instance, whether made with new or Criar, already carries CST
            // "20"; the setter inherited from ICMSBasico can still overwrite it.
            CST = "20";
        }

        [XmlIgnore]
        public decimal PercentualReducaoBaseCalculo { get; set; }

        [XmlElement(ElementName = "pRedBC")]
        public string stringpRedBC
        {
            // Unlike ICMS90, a zero reduction is still written, as "0.00", so pRedBC is always
            // present.
            get { return PercentualReducaoBaseCalculo.ToString("F2", CultureInfo.InvariantCulture); }
            set { PercentualReducaoBaseCalculo = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public override decimal ValorBaseCalculoDacte => ValorBaseCalculo;

        [XmlIgnore]
        public decimal ValorBaseCalculo { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringvBC
        {
            get => ValorBaseCalculo.ToString("F2", CultureInfo.InvariantCulture);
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

        public static ICMS20 Criar()
        {
            return new ICMS20();
        }

        /// <summary>
        /// Stores only the reduction and does not recalculate vBC or vICMS from it, so callers set
        /// each value themselves.
        /// </summary>
        public ICMS20 ComPercentualReducaoBaseCalculo(decimal percentualReducaoBaseCalculo)
        {
            PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            return this;
        }

        public ICMS20 ComValorBaseCalculo(decimal valorBaseCalculo)
        {
            ValorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public ICMS20 ComPercentualIcms(decimal percentualIcms)
        {
            PercentualIcms = percentualIcms;
            return this;
        }

        public ICMS20 ComValorIcms(decimal valorIcms)
        {
            ValorIcms = valorIcms;
            return this;
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string DescricaoCSTDacte => "20 - Tributação com BC reduzida do ICMS";

        [System.Xml.Serialization.XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte => PercentualReducaoBaseCalculo;
    }
}
