/*
 * Holds the invoice summary: a number plus original, discount and net amounts. Each amount is kept
 * as a decimal and reaches the XML through a string property. That property formats it with two
 * decimals in invariant culture and leaves it out when it is zero or negative. The amounts are set
 * independently; nothing here computes vLiq from vOrig and vDesc.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal.Cobrancas
{
    public class Fat
    {
        /// <summary>
        /// Always written, even when 0.
        /// </summary>
        [XmlElement(ElementName = "nFat")]
        public int nFat { get; set; }

        [XmlIgnore]
        public decimal vOrig { get; set; }
        [XmlElement(ElementName = "vOrig")]
        public string stringvOrig
        {
            // A value of 1500 becomes "1500.00"; 0 gives null and the element is skipped. Parsing
            // accepts only digits and a point, so "1,500.00" or "-10" throws.
            get { return vOrig > 0 ? vOrig.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vOrig = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vDesc { get; set; } //Opcional valor de desconto
        [XmlElement(ElementName = "vDesc")]
        public string stringvDesc
        {
            get { return vDesc > 0 ? vDesc.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vDesc = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal vLiq { get; set; } //Opcional valor liquido
        [XmlElement(ElementName = "vLiq")]
        public string stringvLiq
        {
            get { return vLiq > 0 ? vLiq.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vLiq = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static Fat Criar()
        {
            return new Fat();
        }

        public Fat ComNumeroFatura(int numeroFatura)
        {
            this.nFat = numeroFatura;
            return this;
        }

        public Fat ComValorOriginalFatura(decimal valorOriginalFatura)
        {
            this.vOrig = valorOriginalFatura;
            return this;
        }

        public Fat ComValorDescontoFatura(decimal valorDescontoFatura)
        {
            this.vDesc = valorDescontoFatura;
            return this;
        }

        public Fat ComValorLiquido(decimal valorLiquido)
        {
            this.vLiq = valorLiquido;
            return this;
        }
    }
}
