using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01
{
    /// <summary>
    /// CIDE group. Unlike the other groups it stores double, not decimal, and all three tags are
    /// always written.
    /// </summary>
    public class CIDE
    {
        /// <summary>
        /// Consulte qbcProd da aba "Comb"
        /// </summary>       
        [XmlIgnore]
        public double qBCprod
        {
            get;
            set;
        }
        [XmlElement(ElementName = "qBCprod")]
        public string stringQBCprod
        {
            // Rounded to four decimals, for example 1000.12345 becomes "1000.1235". Because double
            // cannot hold some decimal fractions exactly, the last digit may differ from decimal
            // rounding.
            get { return this.qBCprod.ToString("F4", CultureInfo.InvariantCulture); }
            set { this.qBCprod = Double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
        /// <summary>
        /// A alíquota deve ser informada em Reais (R$) podendo ter até 4 dígitos decimais. Como é
        /// obrigatório constar o CIDE em cada item da NT nas operações com combustíveis, a tabela
        /// abaixo contempla os valores para cada produto e cada ano.
        /// "1413501--GASOLINA AUTOMOTIVA" => "2012" => 0.1464; "2013" => 0.1457; "2014" => 0.1400; "2015" => 0.1007
        /// "1411500--GASOLINA DE AVIAÇÃO" => "2012" => 0.1708; "2013" => 0.1700; "2014" => 0.1633; "2015" => 0.1176
        /// "2201900--AGUAS MINERAIS" => "2012" => 0.0000; "2013" => 0.0000; "2014" => 0.0000; "2015" => 0.0000
        /// "2207100--ETANOL (100%)" => "2012" => 0.0000; "2013" => 0.0000; "2014" => 0.0000; "2015" => 0.0000
        /// "2207200--MISTURA ETANOL (≥99% INPM)3" => "2012" => 0.0000; "2013"*=> ? => 0.0000; "2014"* => ? => 0.0000; "2015"* => ? => 0.0000
        /// "2710191--QUEROSENE DE AVIAÇÃO" => "2012" => 0.0368; "2013" => 0.0366; "2014" => 0.0352; "2015" => 0.0253
        /// "3824903 | 2402001--BIODIESEL B1001" => "2012" => 0.0000; "2013"* => ? 0.0000; "2014"* => ? => 0.0000; "2015"* => ? => 0.0000
        /// "2710192--DIESEL" => "2012" => 0.0788; "2013" => 0.0784; "2014" => 0.0754; "2015" => 0.0541
        /// </summary>       
        [XmlIgnore]
        public double vAliqProd
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vAliqProd")]
        public string stringVAliqProd
        {
            // The rate per unit uses four decimals, for example 0.1 becomes "0.1000".
            get { return this.vAliqProd.ToString("F4", CultureInfo.InvariantCulture); }
            set { this.vAliqProd = Double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor da contribuição de CIDE
        /// </summary>       
        [XmlIgnore]
        public double vCIDE
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vCIDE")]
        public string stringVCIDE
        {
            // This is not computed from qBCprod and vAliqProd here; the caller must set it. For
            // example, 1000 multiplied by 0.1 would be written as "100.00".
            get { return this.vCIDE.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vCIDE = Double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

    }
}
