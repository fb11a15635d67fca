/*
 * Describes the tax for a government purchase as three rate and amount pairs, for state IBS,
 * municipal IBS and CBS. Criar starts a chain whose Com setters each fill one decimal and return
 * the same object, and each decimal reaches the XML through a string twin with two decimals in
 * invariant format. No value in a pair is checked against or computed from the other.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    using System.Globalization;
    using System.Xml.Serialization;

    public class gTribCompraGov
    {
        [XmlIgnore]
        public decimal pAliqIBSUF { get; set; }

        /// <summary>
        /// Element order follows declaration: each rate comes right before its amount, state IBS
        /// first, then municipal IBS, then CBS.
        /// </summary>
        [XmlElement(ElementName = "pAliqIBSUF")]
        public string stringpAliqIBSUF
        {
            get => pAliqIBSUF.ToString("F2", CultureInfo.InvariantCulture);
            set => pAliqIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vTribIBSUF { get; set; }

        /// <summary>
        /// Zero is still written, as "0.00"; unlike the suspended credit in gIBSCredPres, no
        /// element here is dropped for zero.
        /// </summary>
        [XmlElement(ElementName = "vTribIBSUF")]
        public string stringvTribIBSUF
        {
            get => vTribIBSUF.ToString("F2", CultureInfo.InvariantCulture);
            set => vTribIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal pAliqIBSMun { get; set; }

        [XmlElement(ElementName = "pAliqIBSMun")]
        public string stringpAliqIBSMun
        {
            get => pAliqIBSMun.ToString("F2", CultureInfo.InvariantCulture);
            set => pAliqIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vTribIBSMun { get; set; }

        [XmlElement(ElementName = "vTribIBSMun")]
        public string stringvTribIBSMun
        {
            get => vTribIBSMun.ToString("F2", CultureInfo.InvariantCulture);
            set => vTribIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal pAliqCBS { get; set; }

        /// <summary>
        /// A CBS rate of 0.9 appears as "0.90", and 0.1256 as "0.13", since output keeps only two
        /// decimals.
        /// </summary>
        [XmlElement(ElementName = "pAliqCBS")]
        public string stringpAliqCBS
        {
            get => pAliqCBS.ToString("F2", CultureInfo.InvariantCulture);
            set => pAliqCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vTribCBS { get; set; }

        [XmlElement(ElementName = "vTribCBS")]
        public string stringvTribCBS
        {
            get => vTribCBS.ToString("F2", CultureInfo.InvariantCulture);
            set => vTribCBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gTribCompraGov Criar()
        {
            return new gTribCompraGov();
        }

        /// <summary>
        /// Percentual methods fill the pAliq properties and Valor methods the vTrib ones; the
        /// method names differ from the XML names, so match them carefully when adding fields.
        /// </summary>
        public gTribCompraGov ComPercentualIbsUf(decimal percentualIbsUf)
        {
            pAliqIBSUF = percentualIbsUf;
            return this;
        }

        public gTribCompraGov ComValorIbsUf(decimal valorIbsUf)
        {
            vTribIBSUF = valorIbsUf;
            return this;
        }

        public gTribCompraGov ComPercentualIbsMunicipio(decimal percentualIbsMunicipio)
        {
            pAliqIBSMun = percentualIbsMunicipio;
            return this;
        }

        public gTribCompraGov ComValorIbsMunicipio(decimal valorIbsMunicipio)
        {
            vTribIBSMun = valorIbsMunicipio;
            return this;
        }

        public gTribCompraGov ComPercentualCbs(decimal percentualCbs)
        {
            pAliqCBS = percentualCbs;   
            return this;
        }

        /// <summary>
        /// Any order of calls gives the same result, since each setter touches only its own
        /// property.
        /// </summary>
        public gTribCompraGov ComValorCbs(decimal valorCbs)
        {
            vTribCBS = valorCbs;
            return this;
        }
    }
}
