/*
 * Carries five federal tax amounts, PIS, COFINS, income tax, INSS and CSLL, for the infTribFed
 * element. Each is stored as a decimal hidden from XmlSerializer and exposed through a string twin
 * formatted with "F2" in invariant culture. So 80.4m is written as "80.40" and read back by an
 * invariant parse that allows only digits and a dot. Criar starts an empty instance and the Com
 * methods fill it fluently, each returning the same object. Any amount never set is written as
 * "0.00".
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos
{
    public class InfTribFed
    {
        /// <summary>
        /// The decimal is the working value; only the string property below reaches the XML.
        /// </summary>
        [XmlIgnore]
        public decimal ValorPis { get; set; }
        [XmlElement(ElementName = "vPIS")]
        public string stringvPIS
        {
            get { return ValorPis.ToString("F2", CultureInfo.InvariantCulture); }
            // Parsing uses the invariant format, so a comma separator such as "80,40" throws
            // FormatException instead of being misread.
            set { ValorPis = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal ValorCofins { get; set; }
        [XmlElement(ElementName = "vCOFINS")]
        public string stringvCOFINS
        {
            get { return ValorCofins.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorCofins = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal ValorImpostoRenda { get; set; }
        [XmlElement(ElementName = "vIR")]
        public string stringvIR
        {
            get { return ValorImpostoRenda.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorImpostoRenda = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal ValorInss { get; set; }
        [XmlElement(ElementName = "vINSS")]
        public string stringvINSS
        {
            get { return ValorInss.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorInss = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal ValorCsll { get; set; }
        [XmlElement(ElementName = "vCSLL")]
        public string stringvCSLL
        {
            get { return ValorCsll.ToString("F2", CultureInfo.InvariantCulture); }
            set { ValorCsll = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Entry point for the chain: a plain new instance with every amount at zero.
        /// </summary>
        public static InfTribFed Criar()
        {
            return new InfTribFed();
        }

        public InfTribFed ComValorPis(decimal valorPis)
        {
            ValorPis = valorPis;

            return this;
        }

        public InfTribFed ComValorCofins(decimal valorCofins)
        {
            ValorCofins = valorCofins;

            return this;
        }

        public InfTribFed ComValorImpostoRenda(decimal valorImpostoRenda)
        {
            ValorImpostoRenda= valorImpostoRenda;

            return this;
        }

        public InfTribFed ComValorInss(decimal valorInss)
        {
            ValorInss = valorInss;

            return this;
        }

        public InfTribFed ComValorCsll(decimal valorCsll)
        {
            ValorCsll = valorCsll;

            return this;
        }
    }
}
