/*
 * Carries one tax group for XML: the base, FCP and ICMS rates and values tagged UFFim, the
 * interstate rate and the vICMSUFIni value. Each decimal sits in an ignored property, and a string
 * twin is what the serializer uses. Values are set by chaining Criar with the Com methods. Nothing
 * here derives one figure from another, so rates and values must be supplied consistently by the
 * caller.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos
{
    public class ICMSUFFim
    {
        [XmlIgnore]
        public decimal ValorBaseCalculoUFFim { get; set; }
        [XmlElement(ElementName = "vBCUFFim")]
        public string stringVBCUFFim
        {
            // Formats with two decimals in invariant culture, always with a dot as separator, so
            // 1500 becomes "1500.00" and 7.5 becomes "7.50".
            get { return ValorBaseCalculoUFFim.ToString("F2", CultureInfo.InvariantCulture); }
            // Parsing accepts only digits and one decimal point. A sign, a thousands separator or
            // surrounding whitespace makes decimal.Parse throw, so "-1.00" or " 2.00" fail.
            set { ValorBaseCalculoUFFim = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal PercentualFCPUFFim { get; set; }
        [XmlElement(ElementName = "pFCPUFFim")]
        public string stringPFCPUFFim
        {
            // Every field here is written even when zero, as "0.00"; unlike the billing amounts,
            // there is no check that omits the element.
            get { return PercentualFCPUFFim.ToString("F2", CultureInfo.InvariantCulture); }
            set { PercentualFCPUFFim = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal PercentualICMSUFFim { get; set; }
        [XmlElement(ElementName = "pICMSUFFim")]
        public string stringPICMSUFFim
        {
            get { return PercentualICMSUFFim.ToString("F2", CultureInfo.InvariantCulture); }
            set { PercentualICMSUFFim = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal PercentualICMSInterestadual { get; set; }
        [XmlElement(ElementName = "pICMSInter")]
        public string stringPICMSInter
        {
            get { return PercentualICMSInterestadual.ToString("F2", CultureInfo.InvariantCulture); }
            set { PercentualICMSInterestadual = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal ValorFCPUFFim { get; set; }
        [XmlElement(ElementName = "vFCPUFFim")]
        public string stringVFCPUFFim
        {
            get { return ValorFCPUFFim.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorFCPUFFim = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal ValorICMSUFFim { get; set; }
        [XmlElement(ElementName = "vICMSUFFim")]
        public string stringVICMSUFFim
        {
            get { return ValorICMSUFFim.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorICMSUFFim = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal ValorICMSUFInicio { get; set; }
        [XmlElement(ElementName = "vICMSUFIni")]
        public string stringVICMSUFIni
        {
            // vICMSUFIni uses the same two-decimal invariant format as the UFFim fields.
            get { return ValorICMSUFInicio.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorICMSUFInicio = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Returns a fresh group with every value at zero, so each field serializes as "0.00"
        /// unless a Com method replaces it.
        /// </summary>
        public static ICMSUFFim Criar()
        {
            return new ICMSUFFim();
        }

        public ICMSUFFim ComValorBaseCalculoUFFim(decimal valorBaseCalculoUFFim)
        {
            // Each Com method overwrites one value and returns this, so calls can be chained in
            // any order and a later call for the same value wins.
            ValorBaseCalculoUFFim = valorBaseCalculoUFFim;
            return this;
        }

        public ICMSUFFim ComPercentualFCPUFFim(decimal percentualFCPUFFim)
        {
            PercentualFCPUFFim = percentualFCPUFFim;
            return this;
        }

        public ICMSUFFim ComPercentualICMSUFFim(decimal percentualICMSUFFim)
        {
            PercentualICMSUFFim = percentualICMSUFFim;
            return this;
        }

        public ICMSUFFim ComPercentualICMSInterestadual(decimal percentualICMSInterno)
        {
            PercentualICMSInterestadual = percentualICMSInterno;
            return this;
        }

        public ICMSUFFim ComValorFCPUFFim(decimal valorFCPUFFim)
        {
            ValorFCPUFFim = valorFCPUFFim;
            return this;
        }

        public ICMSUFFim ComValorICMSUFFim(decimal valorICMSUFFim)
        {
            ValorICMSUFFim = valorICMSUFFim;
            return this;
        }

        public ICMSUFFim ComValorICMSUFInicio(decimal valorICMSUFInicio)
        {
            ValorICMSUFInicio = valorICMSUFInicio;
            return this;
        }
    }
}
