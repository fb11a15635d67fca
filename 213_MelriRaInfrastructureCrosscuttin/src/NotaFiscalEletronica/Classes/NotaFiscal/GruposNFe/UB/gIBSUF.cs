using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    /// <summary>
    /// State IBS: rate, optional deferral, refund and reduction subgroups, and the value.
    /// </summary>
    public class gIBSUF
    {
        /// <summary>
        /// Percentual/Alíquota do IBS        
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal pIBSUF { get; set; }
        [XmlElementAttribute(ElementName = "pIBSUF")]
        public string stringpIBSUF
        {
            // Rate cut to two decimals with a dot, independent of the machine culture.
            get { return pIBSUF.ToString("F2", CultureInfo.InvariantCulture); }
            set { pIBSUF = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Diferimento do IBS
        /// </summary>        
        [XmlElementAttribute(ElementName = "gDif")]
        public gDif gDif { get; set; }

        /// <summary>
        /// Devolução de tributos do IBS
        /// </summary>
        [XmlElementAttribute(ElementName = "gDevTrib")]
        public gDevTrib gDevTrib { get; set; }

        /// <summary>
        /// Valor da redução do tributo do IBS
        /// </summary>
        [XmlElementAttribute(ElementName = "gRed")]
        public gRed gRed { get; set; }

        /// <summary>
        /// Valor do IBS
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vIBSUF { get; set; }
        [XmlElementAttribute(ElementName = "vIBSUF")]
        public string stringvIBSUF
        {
            // Stored as given. Nothing here derives it from the base and rate.
            get { return vIBSUF.ToString("F2", CultureInfo.InvariantCulture); }
            set { vIBSUF = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
