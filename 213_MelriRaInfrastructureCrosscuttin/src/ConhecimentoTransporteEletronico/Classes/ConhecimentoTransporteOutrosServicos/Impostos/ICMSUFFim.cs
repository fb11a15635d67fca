/*
 * Holds the seven ICMS amounts and rates for the UF-end group and maps each of them to XML text.
 * Each value is a decimal that XmlSerializer ignores. It is paired with a string property that the
 * serializer writes and reads under the XML element name. The string getter formats with two
 * decimals in invariant culture, and the setter parses the text back into the decimal. Instances
 * are built with Criar and then the chained Com methods. Each Com method assigns one field and
 * returns the same object, so the calls can come in any order, and values never set serialize as
 * "0.00".
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos
{
    public class ICMSUFFim
    {
        /// <summary>
        /// The decimal is what code reads and writes; XmlIgnore keeps it out of the XML, so only
        /// the string twin below appears.
        /// </summary>
        [XmlIgnore]
        public decimal ValorBaseCalculoUFFim { get; set; }
        [XmlElement(ElementName = "vBCUFFim")]
        public string stringVBCUFFim
        {
            // "F2" always gives two decimals with a dot, whatever the thread culture: 1500m
            // becomes "1500.00" and 12.5m becomes "12.50".
            get { return ValorBaseCalculoUFFim.ToString("F2", CultureInfo.InvariantCulture); }
            // AllowDecimalPoint accepts only digits and one dot. So "1500.00" parses, but
            // "1,500.00", a leading minus sign or surrounding spaces throw FormatException during
            // deserialization.
            set { ValorBaseCalculoUFFim = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal PercentualFCPUFFim { get; set; }
        [XmlElement(ElementName = "pFCPUFFim")]
        public string stringPFCPUFFim
        {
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
            get { return ValorICMSUFInicio.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorICMSUFInicio = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Starting point for the fluent chain; it adds nothing beyond the public parameterless
        /// constructor.
        /// </summary>
        public static ICMSUFFim Criar()
        {
            return new ICMSUFFim();
        }

        public ICMSUFFim ComValorBaseCalculoUFFim(decimal valorBaseCalculoUFFim)
        {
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

        /// <summary>
        /// The value is stored in PercentualICMSInterestadual and serialized as pICMSInter.
        /// </summary>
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
