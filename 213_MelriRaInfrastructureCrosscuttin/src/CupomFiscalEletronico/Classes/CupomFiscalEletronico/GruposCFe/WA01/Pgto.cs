using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01
{
    public class Pgto
    {
        [XmlIgnore]
        public decimal vTroco { get; set; }//caso tenha recebido mais do que o valor total da compra - somente dinheiro   
        /// <summary>
        /// Zero or negative change gives null, so XmlSerializer leaves out the vTroco element.
        /// </summary>
        [XmlElement(ElementName = "vTroco")]
        public string stringvTroco { get { if (vTroco <= 0) { return null; } return vTroco.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vTroco = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

        [XmlElement(ElementName = "MP")]
        public List<MP> MP { get; set; } = new List<MP>();//uma ou mais formas de meio de pagto. Também pode representar a divisão de um meio de pagamento único em vários  
    }
}
