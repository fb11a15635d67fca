using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    /// <summary>
    /// Presumed IBS credit for the ZFM: period, credit type and amount.
    /// </summary>
    public class gCredPresIBSZFM
    {
        /// <summary>
        /// Competência da apuração do crédito presumido - Ano e mês de ocorrência do fato gerador do IBS. 
        /// </summary>
        [XmlIgnoreAttribute]
        public DateTime competApur { get; set; }
        [XmlElementAttribute(ElementName = "competApur")]
        public string stringcompetApur
        {
            // An unset period (DateTime.MinValue) is left out of the XML. A set one is written as
            // "yyyy-MM".
            get { return competApur == DateTime.MinValue ? null : String.Format("{0:yyyy-MM}", competApur); }
            set { competApur = FormatoDataHora.FormatarData(value, '-'); }
        }

        /// <summary>
        /// Tipo do crédito presumido de IBS da ZFM
        /// </summary>
        [XmlElementAttribute]
        public int tpCredPresIBSZFM { get; set; }

        /// <summary>
        /// Valor do crédito presumido do IBS da ZFM
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCredPresIBSZFM { get; set; }
        [XmlElementAttribute(ElementName = "vCredPresIBSZFM")]
        public string stringvCredPresIBSZFM
        {
            // Always written with two decimals and a dot, including "0.00".
            get { return vCredPresIBSZFM.ToString("F2", CultureInfo.InvariantCulture); }
            set { vCredPresIBSZFM = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
