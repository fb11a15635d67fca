using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01
{
    /// <summary>
    /// Credit reversal totals; both amounts are always written with two decimals.
    /// </summary>
    public class gEstornoCredTot
    {
        /// <summary>
        /// Valor total do IBS referente a aquisições no mês com estorno de Crédito em NT 2025.002
        /// </summary>
        [XmlIgnore]
        public decimal vIBSEstCred { get; set; }

        [XmlElement(ElementName = "vIBSEstCred")]
        public string stringvIBSEstCred
        {
            get { return vIBSEstCred.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            // A negative or signed value fails to parse.
            set { vIBSEstCred = Decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }


        /// <summary>
        ///  Valor total do CBS referente a aquisições no mês com estorno de Crédito em NT 2025.002
        /// </summary>
        [XmlIgnore]
        public decimal vCBSEstCred { get; set; }

        [XmlElement(ElementName = "vCBSEstCred")]
        public string stringvCBSEstCred
        {
            get { return vCBSEstCred.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vCBSEstCred = Decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }
    }
}
