using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    /// <summary>
    /// Interstate ICMS sharing group for the destination state. Only the FCP tags are conditional;
    /// every other amount is always written, as "0.00" when zero.
    /// </summary>
    public class ICMSUFDest
    {

        /// <summary>
        /// Valor da BC do ICMS na UF de destino
        /// </summary>        
        [XmlIgnore]
        public decimal vBCUFDest
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vBCUFDest")]
        public string stringVBCUFDest
        {
            get { return this.vBCUFDest.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vBCUFDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Tag de valor de BC FCP na UF de destino
        /// </summary>
        [XmlIgnore]
        public decimal vBCFCPUFDest { get; set; }

        [XmlElement(ElementName = "vBCFCPUFDest")]
        public string stringVBCFCPUFDest
        {
            get
            {
                // The FCP base is written only when both the FCP percentage and the base are
                // positive, the same rule as the FCP-ST base.
                if (this.pFCPUFDest <= 0 || this.vBCFCPUFDest <= 0)
                    return null;
                return this.vBCFCPUFDest.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vBCFCPUFDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Tag de percentual do adicional de partilha
        /// </summary>
        [XmlIgnore]
        public decimal pFCPUFDest { get; set; }

        [XmlElement(ElementName = "pFCPUFDest")]
        public string stringPFCPUFDest
        {
            get
            {
                // At zero or below, the FCP percentage tag is omitted.
                if (this.pFCPUFDest <= 0)
                    return null;
                return this.pFCPUFDest.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.pFCPUFDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Alíquota do ICMS interno da UF de destino        
        /// </summary>        
        [XmlIgnore]
        public decimal pICMSUFDest
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pICMSUFDest")]
        public string stringPICMSUFDest
        {
            get { return this.pICMSUFDest.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.pICMSUFDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Alíquota interestadual das UF envolvidas:
        /// - 4% alíquota interestadual para produtos importados;<br />
        /// - 7% para os Estados de origem do Sul e Sudeste (exceto ES), para os Estados do Norte, Nordeste, Centro-Oeste e ES.<br />
        /// - 12% para os demais casos.
        /// </summary>        
        [XmlIgnore]
        public decimal pICMSInter
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pICMSInter")]
        public string stringPICMSInter
        {
            // This is written as given with two decimals, for example 12 becomes "12.00". No check
            // restricts it to particular rates.
            get { return this.pICMSInter.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.pICMSInter = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Na partilha do ICMS entre a UF da operação e a UF do destinatário o percentual da UF de destino será:<br />
        /// - repasse de 40% do ICMS Interestadual para UF de destino em 2016;<br />
        /// - repasse de 60% do ICMS Interestadual para UF de destino em 2017
        /// - repasse de 80% do ICMS Interestadual para UF de destino em 2018
        /// - 100% - UF de destino em 2019 em diante
        /// </summary>        
        [XmlIgnore]
        public decimal pICMSInterPart
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pICMSInterPart")]
        public string stringPICMSInterPart
        {
            // This is the destination share as a percentage with two decimals, for example 100
            // becomes "100.00". Nothing here derives it from a date.
            get { return this.pICMSInterPart.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.pICMSInterPart = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor do ICMS relativo ao Fundo de Combate à Pobreza da UF de destino
        /// </summary>       
        [XmlIgnore]
        public decimal vFCPUFDest
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vFCPUFDest")]
        public string stringVFCPUFDest
        {
            get
            {
                // The destination FCP value depends on its own amount, unlike the FCP-ST value,
                // which depends on the percentage.
                if (this.vFCPUFDest <= 0)
                    return null;
                return this.vFCPUFDest.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vFCPUFDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor do ICMS Interestadual para a UF de destino
        /// </summary>       
        [XmlIgnore]
        public decimal vICMSUFDest
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vICMSUFDest")]
        public string stringVICMSUFDest
        {
            get { return this.vICMSUFDest.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vICMSUFDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor do ICMS Interestadual para a UF do remetente
        /// </summary>       
        [XmlIgnore]
        public decimal vICMSUFRemet
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vICMSUFRemet")]
        public string stringVICMSUFRemet
        {
            get { return this.vICMSUFRemet.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vICMSUFRemet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

    }
}
