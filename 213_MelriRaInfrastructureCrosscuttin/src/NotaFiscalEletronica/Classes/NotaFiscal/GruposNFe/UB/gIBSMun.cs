using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    /// <summary>
    /// Municipal IBS: rate, optional deferral, refund and reduction subgroups, and the value.
    /// </summary>
    public class gIBSMun
    {
        /// <summary>
        /// Percentual/Alíquota do IBS        
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal pIBSMun { get; set; }
        [XmlElementAttribute(ElementName = "pIBSMun")]
        public string stringpIBSMun
        {
            // Rate cut to two decimals, e.g. 2.005 becomes "2.01" with decimal's default rounding
            // away from zero for ToString.
            get { return pIBSMun.ToString("F2", CultureInfo.InvariantCulture); }
            set { pIBSMun = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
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
        public decimal vIBSMun { get; set; }
        [XmlElementAttribute(ElementName = "vIBSMun")]
        public string stringvIBSMun
        {
            // Stored as given. Nothing here derives it from the base and rate.
            get { return vIBSMun.ToString("F2", CultureInfo.InvariantCulture); }
            set { vIBSMun = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
