using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    /// <summary>
    /// Presumed credit of an operation: base, classification code and the optional IBS and CBS
    /// credit groups.
    /// </summary>
    public class gCredPresOper
    {
        /// <summary>
        /// Valor Base de Cálculo do Crédito Presumido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vBCCredPres { get; set; }
        [XmlElementAttribute(ElementName = "vBCCredPres")]
        public string stringvBCCredPres
        {
            get { return vBCCredPres.ToString("F2", CultureInfo.InvariantCulture); }
            set { vBCCredPres = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Classificação do Crédito Presumido       
        /// </summary>
        [XmlIgnoreAttribute]
        public int cCredPres { get; set; }
        [XmlElementAttribute(ElementName = "cCredPres")]
        public string stringcCredPres
        {
            // Padded to at least two digits, e.g. 1 becomes "01". Values of 100 or more keep all
            // their digits, and negatives give e.g. "-1".
            get { return cCredPres.ToString().PadLeft(2, '0'); }
            // int.Parse uses the current culture and accepts leading zeros, so "01" reads back as
            // 1.
            set { cCredPres = int.Parse(value); }
        }

        /// <summary>
        /// Grupo de informações do IBS        
        /// </summary>
        [XmlElementAttribute(ElementName = "gIBSCredPres")]
        public gIBSCredPres gIBSCredPres { get; set; }

        /// <summary>
        /// Grupo de informações da CBS        
        /// </summary>
        [XmlElementAttribute(ElementName = "gCBSCredPres")]
        public gCBSCredPres gCBSCredPres { get; set; }
    }
}
