/*
 * Carries the rates and amounts for state IBS, municipal IBS and CBS as decimals, set through
 * chained Com methods after Criar. Each decimal is hidden from XmlSerializer and exposed through a
 * string wrapper. The wrapper writes two decimal places in invariant culture and parses back
 * allowing only a decimal point, so the XML does not depend on the machine's culture settings.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gTribCompraGov
    {
        [XmlIgnore]
        public decimal pAliqIBSUF { get; set; }

        [XmlElement(ElementName = "pAliqIBSUF")]
        public string stringpAliqIBSUF
        {
            // F2 gives two places with a dot separator, so 12.3456 becomes "12.35" and 0 becomes
            // "0.00", which means the element is always written.
            get { return pAliqIBSUF.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            // AllowDecimalPoint admits no sign, thousands separator or surrounding whitespace, so
            // "-1.50" and "1,50" throw FormatException, and a null value throws
            // ArgumentNullException.
            set { pAliqIBSUF = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribIBSUF { get; set; }

        [XmlElement(ElementName = "vTribIBSUF")]
        public string stringvTribIBSUF
        {
            get { return vTribIBSUF.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            // Amounts follow the same rules: vTribIBSUF keeps any extra precision, and only the
            // XML text is rounded, e.g. 10.0049 is written "10.00".
            set { vTribIBSUF = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqIBSMun { get; set; }

        [XmlElement(ElementName = "pAliqIBSMun")]
        public string stringpAliqIBSMun
        {
            get { return pAliqIBSMun.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { pAliqIBSMun = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribIBSMun { get; set; }

        [XmlElement(ElementName = "vTribIBSMun")]
        public string stringvTribIBSMun
        {
            get { return vTribIBSMun.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vTribIBSMun = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqCBS { get; set; }

        [XmlElement(ElementName = "pAliqCBS")]
        public string stringpAliqCBS
        {
            get { return pAliqCBS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { pAliqCBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribCBS { get; set; }

        [XmlElement(ElementName = "vTribCBS")]
        public string stringvTribCBS
        {
            get { return vTribCBS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vTribCBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        public static gTribCompraGov Criar()
        => new gTribCompraGov();

        /// <summary>
        /// Setters store values unchanged with no range check, so negative values would later be
        /// written with a minus that the parser rejects on reading.
        /// </summary>
        public gTribCompraGov ComPercentualIbsUf(decimal percentualIbsUf)
        {
            this.pAliqIBSUF = percentualIbsUf;

            return this;
        }

        public gTribCompraGov ComValorIbsUf(decimal valorIbsUf)
        {
            this.vTribIBSUF = valorIbsUf;

            return this;
        }

        public gTribCompraGov ComPercentualIbsMunicipio(decimal percentualIbsMunicipio)
        {
            this.pAliqIBSMun = percentualIbsMunicipio;

            return this;
        }

        public gTribCompraGov ComValorIbsMunicipio(decimal valorIbsMunicipio)
        {
            this.vTribIBSMun = valorIbsMunicipio;

            return this;
        }

        public gTribCompraGov ComPercentualCbs(decimal percentualCbs)
        {
            this.pAliqCBS = percentualCbs;

            return this;
        }

        public gTribCompraGov ComValorCbs(decimal valorCbs)
        {
            this.vTribCBS = valorCbs;

            return this;
        }
    }
}
