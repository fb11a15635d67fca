/*
 * Carries the regular-taxation group: a situation code, a classification code, and an effective
 * rate with an amount for state IBS, municipal IBS and CBS. Codes are integers written as
 * zero-padded strings and decimals as two-decimal invariant strings, each through a twin property
 * the serializer sees. Criar starts a fluent chain whose Com setters each fill one property and
 * return the same instance.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    using System.Globalization;
    using System.Xml.Serialization;

    public class gTribRegular
    {
        [XmlIgnore]
        public int CSTReg { get; set; }

        /// <summary>
        /// Pads to at least three digits: 1 becomes "001" and 90 "090", while 1234 stays "1234",
        /// since the format never truncates; a negative code gets a leading minus, as in "-005".
        /// </summary>
        [XmlElement(ElementName = "CSTReg")]
        public string strinCSTReg
        {
            get => CSTReg.ToString("000");
            // Reading uses int.Parse with the current culture and the default integer style, so
            // "001" reads back as 1 and surrounding spaces are allowed.
            set => CSTReg = int.Parse(value);
        }

        [XmlIgnore]
        public int cClassTribReg { get; set; }

        [XmlElement(ElementName = "cClassTribReg")]
        public string stringcClassTribReg
        {
            // Pads to six digits: 42 is written as "000042"; the leading zeros are lost in the int
            // and restored only on output.
            get => cClassTribReg.ToString("000000");
            set => cClassTribReg = int.Parse(value);
        }

        [XmlIgnore]
        public decimal pAliqEfetRegIBSUF { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegIBSUF")]
        public string stringpAliqEfetRegIBSUF
        {
            // Same pattern as the other decimals: 18 becomes "18.00", and parsing rejects a sign
            // or a comma.
            get => pAliqEfetRegIBSUF.ToString("F2", CultureInfo.InvariantCulture);
            set => pAliqEfetRegIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vTribRegIBSUF { get; set; }

        [XmlElement(ElementName = "vTribRegIBSUF")]
        public string stringvTribRegIBSUF
        {
            get => vTribRegIBSUF.ToString("F2", CultureInfo.InvariantCulture);
            set => vTribRegIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal pAliqEfetRegIBSMun { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegIBSMun")]
        public string stringpAliqEfetRegIBSMun
        {
            get => pAliqEfetRegIBSMun.ToString("F2", CultureInfo.InvariantCulture);
            set => pAliqEfetRegIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vTribRegIBSMun { get; set; }

        [XmlElement(ElementName = "vTribRegIBSMun")]
        public string stringvTribRegIBSMun
        {
            get => vTribRegIBSMun.ToString("F2", CultureInfo.InvariantCulture);
            set => vTribRegIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal pAliqEfetRegCBS { get; set; }

        [XmlElement(ElementName = "pAliqEfetRegCBS")]
        public string stringpAliqEfetRegCBS
        {
            get => pAliqEfetRegCBS.ToString("F2", CultureInfo.InvariantCulture);
            set => pAliqEfetRegCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vTribRegCBS { get; set; }

        [XmlElement(ElementName = "vTribRegCBS")]
        public string stringvTribRegCBS
        {
            get => vTribRegCBS.ToString("F2", CultureInfo.InvariantCulture);
            set => vTribRegCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gTribRegular Criar()
        {
            return new gTribRegular();
        }

        /// <summary>
        /// Codes are not range-checked; anything above 999 just widens the CSTReg element.
        /// </summary>
        public gTribRegular ComCodigoSituacaoTributariaRegular(int codigoSituacaoTributariaRegular)
        {
            CSTReg = codigoSituacaoTributariaRegular;
            return this;
        }

        public gTribRegular ComCodigoClassificacaoTributariargular(int codigoClassificacaoTributariaRegular)
        {
            cClassTribReg = codigoClassificacaoTributariaRegular;
            return this;
        }

        /// <summary>
        /// The three jurisdictions follow the same rate-then-amount order in which the properties
        /// are declared and serialized.
        /// </summary>
        public gTribRegular ComPercentualAliquotaEfetivaRegularIbsUf(decimal percentualAliquotaEfetivaRegularIbsUf)
        {
            pAliqEfetRegIBSUF = percentualAliquotaEfetivaRegularIbsUf;
            return this;
        }

        public gTribRegular ComValorRegularIbsUf(decimal valorRegularIbsUf)
        {
            vTribRegIBSUF = valorRegularIbsUf;
            return this;
        }

        public gTribRegular ComPercentualAliquotaEfetivaRegularIbsMunicipio(decimal percentualAliquotaEfetivaRegularIbsMunicipio)
        {
            pAliqEfetRegIBSMun = percentualAliquotaEfetivaRegularIbsMunicipio;
            return this;
        }

        public gTribRegular ComValorRegularIbsMunicipio(decimal valorRegularIbsMunicipio)
        {
            vTribRegIBSMun = valorRegularIbsMunicipio;
            return this;
        }

        /// <summary>
        /// Despite its shorter name, this fills pAliqEfetRegCBS, the effective CBS rate, matching
        /// the IBS setters above.
        /// </summary>
        public gTribRegular ComPercentualAliquotaRegularCbs(decimal percentualAliquotaRegularCbs)
        {
            pAliqEfetRegCBS = percentualAliquotaRegularCbs;
            return this;
        }

        /// <summary>
        /// Like the other amounts, vTribRegCBS is taken as given and not derived from the rate.
        /// </summary>
        public gTribRegular ComValorRegularCbs(decimal valorRegularCbs)
        {
            vTribRegCBS = valorRegularCbs;
            return this;
        }
    }
}
