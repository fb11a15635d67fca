using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.W01
{
    public class ICMSTot
    {
        [XmlIgnore]
        public decimal vICMS { get; set; }//Soma do ICMS de todos os itens, caso tenha ICMS de deson não pode ter pois tem um campo pra isso   
        /// <summary>
        /// Unlike the optional groups, totals are always written, zero as "0.00".
        /// </summary>
        [XmlElement(ElementName = "vICMS")]
        public string stringVICMS { get { return vICMS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vICMS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }
        [XmlIgnore]
        public decimal vProd { get; set; }//Valor total dos itens sem os descontos   
        [XmlElement(ElementName = "vProd")]
        public string stringVProd { get { return vProd.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vProd = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vDesc { get; set; }//Valor total dos descontos   
        [XmlElement(ElementName = "vDesc")]
        public string stringVDesc { get { return vDesc.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vDesc = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vPIS { get; set; }//soma de pis   
        [XmlElement(ElementName = "vPIS")]
        public string stringVPIS { get { return vPIS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vCOFINS { get; set; }//soma do cofins    
        [XmlElement(ElementName = "vCOFINS")]
        public string stringVCOFINS { get { return vCOFINS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vCOFINS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vPISST { get; set; }//Valor total das alíquotas PIS dos itens que tenham a St zerada   
        [XmlElement(ElementName = "vPISST")]
        public string stringvPISST { get { return vPISST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vPISST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vCOFINSST { get; set; }//Valor total das alíquotas cofins dos itens que tenham a St zerada   
        [XmlElement(ElementName = "vCOFINSST")]
        public string stringvCOFINSST { get { return vCOFINSST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vCOFINSST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public decimal vOutro { get; set; }//Valor Total de todos os impostos que não estão contidos no pis e cofins, exemplo: II, IPI  
        [XmlElement(ElementName = "vOutro")]
        public string stringVOutro { get { return vOutro.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vOutro = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

    }
}
