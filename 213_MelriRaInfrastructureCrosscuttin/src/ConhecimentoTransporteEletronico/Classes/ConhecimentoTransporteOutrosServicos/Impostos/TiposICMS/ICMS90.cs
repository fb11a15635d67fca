/*
 * Models the "other" ICMS case, CST "90", carrying a base reduction percent, base, rate, tax value
 * and credit value for pRedBC, vBC, pICMS, vICMS and vCred. Each decimal is hidden from
 * XmlSerializer and exposed through a string property formatted with two decimals in invariant
 * culture. The Dacte overrides hand the stored values to code that works with ICMSBasico. It is
 * filled through Criar and chained Com methods, and IcmsFactory passes all five values for code
 * 90.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS
{
    public class ICMS90 : ICMSBasico
    {
        public ICMS90()
        {
            CST = "90";
        }

        [XmlIgnore]
        public decimal PercentualReducaoBaseCalculo { get; set; }
        [XmlElement(ElementName = "pRedBC")]
        public string stringpRedBC
        {
            get
            {
                // Unlike the other fields, a zero reduction returns null, so XmlSerializer leaves
                // pRedBC out; 10m is written as "10.00".
                if (PercentualReducaoBaseCalculo != decimal.Zero)
                    return PercentualReducaoBaseCalculo.ToString("F2", CultureInfo.InvariantCulture);

                return null;
            }
            // The setter runs only when pRedBC is present in the XML. A missing element therefore
            // leaves the reduction at zero, which matches the null the getter gives for zero.
            set { PercentualReducaoBaseCalculo = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }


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

        /// <summary>
        /// vCred has no Dacte counterpart in ICMSBasico, so it is reachable only through this type.
        /// </summary>
        [XmlIgnore]
        public decimal ValorCredito { get; set; }
        [XmlElement(ElementName = "vCred")]
        public string stringvCred
        {
            // Written even when zero, as "0.00", unlike pRedBC.
            get { return ValorCredito.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorCredito = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static ICMS90 Criar()
        {
            return new ICMS90();
        }

        public ICMS90 ComPercentualReducaoBaseCalculo(decimal percentualReducaoBaseCalculo)
        {
            PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;

            return this;
        }

        public ICMS90 ComValorCredito(decimal valorCredito)
        {
            ValorCredito = valorCredito;

            return this;
        }

        public ICMS90 ComValorBaseCalculo(decimal valorBaseCalculo)
        {
            ValorBaseCalculo = valorBaseCalculo;

            return this;
        }

        public ICMS90 ComPercentualIcms(decimal percentualIcms)
        {
            PercentualIcms = percentualIcms;

            return this;
        }

        public ICMS90 ComValorIcms(decimal valorIcms)
        {
            ValorIcms = valorIcms;

            return this;
        }

        [XmlIgnore]
        public override string DescricaoCSTDacte { get { return "90 - ICMS outros"; } }

        /// <summary>
        /// Returns the raw reduction, so a zero here corresponds to the pRedBC element being
        /// absent.
        /// </summary>
        [XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte { get{ return PercentualReducaoBaseCalculo; } }
    }
}
