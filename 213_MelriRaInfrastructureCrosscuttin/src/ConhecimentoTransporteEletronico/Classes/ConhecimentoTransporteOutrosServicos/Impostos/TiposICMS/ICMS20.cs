/*
 * Models the ICMS case with a reduced calculation base, CST "20". It serializes the reduction
 * percent, base, rate and tax value as pRedBC, vBC, pICMS and vICMS. Each decimal is hidden from
 * XmlSerializer and exposed through a two-decimal invariant string. Each abstract Dacte getter of
 * ICMSBasico returns the matching stored value. Values arrive through Criar and the chained Com
 * methods; nothing is computed here, so the tax value is whatever the caller passes.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS
{
    public class ICMS20 : ICMSBasico
    {
        /// <summary>
        /// Every new instance starts with CST "20", so callers never need to set it.
        /// </summary>
        public ICMS20()
        {
            CST = "20";
        }

        [XmlIgnore]
        public decimal PercentualReducaoBaseCalculo { get; set; }
        [XmlElement(ElementName = "pRedBC")]
        public string stringpRedBC
        {
            // Always written, even at zero: 0m becomes "0.00" and 33.33m becomes "33.33".
            get { return PercentualReducaoBaseCalculo.ToString("F2", CultureInfo.InvariantCulture); }
            set { PercentualReducaoBaseCalculo = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// The override forwards to the stored base, so callers holding an ICMSBasico see the same
        /// number that is serialized as vBC.
        /// </summary>
        [XmlIgnore]
        public override decimal ValorBaseCalculoDacte { get { return ValorBaseCalculo; } }
        [XmlIgnore]
        public decimal ValorBaseCalculo { get; set; }
        [XmlElement(ElementName = "vBC")]
        public string stringvBC
        {
            get { return ValorBaseCalculo.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorBaseCalculo = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public override decimal AliquotaIcmsDacte { get { return PercentualIcms; } }
        [XmlIgnore]
        public decimal PercentualIcms { get; set; }
        [XmlElement(ElementName = "pICMS")]
        public string stringpICMS
        {
            get { return PercentualIcms.ToString("F2", CultureInfo.InvariantCulture); }
            set { PercentualIcms = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public override decimal ValorIcmsDacte { get { return ValorIcms; } }
        [XmlIgnore]
        public decimal ValorIcms { get; set; }
        [XmlElement(ElementName = "vICMS")]
        public string stringvICMS
        {
            get { return ValorIcms.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorIcms = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static ICMS20 Criar()
        {
            return new ICMS20();
        }

        /// <summary>
        /// Stores the percent as given; the base passed to ComValorBaseCalculo is not reduced by it
        /// here.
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

        [XmlIgnore]
        public override string DescricaoCSTDacte { get { return "20 - Tributação com BC reduzida do ICMS"; } }

        [XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte { get { return PercentualReducaoBaseCalculo; } }
    }
}
