using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.W01
{
    public class DescAcrEntr
    {
        [XmlIgnore]
        public decimal vDescSubtot { get; set; } //valor do desconto no subtotal caso nao queira usar a aliquota
        /// <summary>
        /// Zero or negative omits the element; only a positive discount is written.
        /// </summary>
        [XmlElement(ElementName = "vDescSubtot")]
        public string stringvDescSubtot { get { if (vDescSubtot <= 0) { return null; } return vDescSubtot.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vDescSubtot = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vAcresSubtot { get; set; } //valor de acrescimo no subtotal se caso nao queira usar a aliquota   
        /// <summary>
        /// Same rule as the discount: only a positive surcharge is written.
        /// </summary>
        [XmlElement(ElementName = "vAcresSubtot")]
        public string stringvAcresSubtot { get { if (vAcresSubtot <= 0) { return null; } return vAcresSubtot.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vAcresSubtot = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

    }
}
