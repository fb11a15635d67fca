/*
 * Holds the regular-taxation group: a situation code, a classification code, and effective rates
 * and amounts for state IBS, municipal IBS and CBS. The codes are ints and the rates and amounts
 * are decimals, all kept out of serialization. Each one is paired with a string property that
 * fixes its XML text format. Instances come from Criar and are filled by chained Com methods that
 * store values without checks.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gTribRegular
    {
        [XmlIgnore]
        public int CSTReg { get; set; }

        [XmlElement(ElementName = "CSTReg")]
        public string strinCSTReg
        {
            // Pads to three digits, so 1 is written "001". Larger values print in full, and
            // negative ones keep a leading minus, e.g. "-001".
            get { return this.CSTReg.ToString("000"); }
            // int.Parse accepts leading zeros, so "001" reads back as 1. Null or non-numeric text
            // throws.
            set { this.CSTReg = int.Parse(value); }
        }

        [XmlIgnore]
        public int cClassTribReg { get; set; }

        [XmlElement(ElementName = "cClassTribReg")]
        public string stringcClassTribReg
        {
            // Pads to six digits, so 12 is written "000012".
            get { return this.cClassTribReg.ToString("000000"); }
            // Reading drops the padding: "000012" becomes 12 and is padded again on the next
            // write.
            set { this.cClassTribReg = int.Parse(value); }
        }

        [XmlIgnore]
        public decimal pAliqEfetRegIBSUF { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegIBSUF")]
        public string stringpAliqEfetRegIBSUF
        {
            // Two places in invariant culture, so 0.5 is written "0.50". Parsing allows only
            // digits and a dot, so a sign or a comma throws.
            get { return this.pAliqEfetRegIBSUF.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { this.pAliqEfetRegIBSUF = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribRegIBSUF { get; set; }

        [XmlElement(ElementName = "vTribRegIBSUF")]
        public string stringvTribRegIBSUF
        {
            // The stored decimal keeps extra precision and only the text is rounded, e.g. 10.0049
            // is written "10.00".
            get { return this.vTribRegIBSUF.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { this.vTribRegIBSUF = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqEfetRegIBSMun { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegIBSMun")]
        public string stringpAliqEfetRegIBSMun
        {
            get { return this.pAliqEfetRegIBSMun.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { this.pAliqEfetRegIBSMun = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribRegIBSMun { get; set; }

        [XmlElement(ElementName = "vTribRegIBSMun")]
        public string stringvTribRegIBSMun
        {
            get { return this.vTribRegIBSMun.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { this.vTribRegIBSMun = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal pAliqEfetRegCBS { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegCBS")]
        public string stringpAliqEfetRegCBS
        {
            get { return this.pAliqEfetRegCBS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { this.pAliqEfetRegCBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public decimal vTribRegCBS { get; set; }

        [XmlElement(ElementName = "vTribRegCBS")]
        public string stringvTribRegCBS
        {
            get { return this.vTribRegCBS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { this.vTribRegCBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture); }
        }

        public static gTribRegular Criar()
        => new gTribRegular();

        /// <summary>
        /// No range check is done, so a code above 999 is written with more than three digits.
        /// </summary>
        public gTribRegular ComCodigoSituacaoTributariaRegular(int codigoSituacaoTributariaRegular)
        {
            this.CSTReg = codigoSituacaoTributariaRegular;

            return this;
        }

        /// <summary>
        /// Stores into cClassTribReg, which is serialized with six-digit padding.
        /// </summary>
        public gTribRegular ComCodigoClassificacaoTributariargular(int codigoClassificacaoTributariaRegular)
        {
            this.cClassTribReg = codigoClassificacaoTributariaRegular;

            return this;
        }

        public gTribRegular ComPercentualAliquotaEfetivaRegularIbsUf(decimal percentualAliquotaEfetivaRegularIbsUf)
        {
            this.pAliqEfetRegIBSUF = percentualAliquotaEfetivaRegularIbsUf;

            return this;
        }

        public gTribRegular ComValorRegularIbsUf(decimal valorRegularIbsUf)
        {
            this.vTribRegIBSUF = valorRegularIbsUf;

            return this;
        }

        public gTribRegular ComPercentualAliquotaEfetivaRegularIbsMunicipio(decimal percentualAliquotaEfetivaRegularIbsMunicipio)
        {
            this.pAliqEfetRegIBSMun = percentualAliquotaEfetivaRegularIbsMunicipio;

            return this;
        }

        public gTribRegular ComValorRegularIbsMunicipio(decimal valorRegularIbsMunicipio)
        {
            this.vTribRegIBSMun = valorRegularIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Stores into pAliqEfetRegCBS.
        /// </summary>
        public gTribRegular ComPercentualAliquotaRegularCbs(decimal percentualAliquotaRegularCbs)
        {
            this.pAliqEfetRegCBS = percentualAliquotaRegularCbs;

            return this;
        }

        public gTribRegular ComValorRegularCbs(decimal valorRegularCbs)
        {
            this.vTribRegCBS = valorRegularCbs;

            return this;
        }
    }
}
