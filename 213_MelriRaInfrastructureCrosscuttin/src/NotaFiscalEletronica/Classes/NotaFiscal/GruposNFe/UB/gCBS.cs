using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    /// <summary>
    /// CBS group of an item: rate, optional deferral, refund, reduction and ZFM presumed-credit
    /// subgroups, and the resulting value.
    /// </summary>
    public class gCBS
    {
        /// <summary>
        /// Alíquota da CBS
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal pCBS { get; set; }
        [XmlElementAttribute(ElementName = "pCBS")]
        public string stringpCBS
        {
            // The rate is cut to two decimals on output, e.g. 0.925 becomes "0.93", so precision
            // beyond two places is lost in the XML.
            get { return pCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { pCBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Diferimento da CBS
        /// </summary>        
        [XmlElementAttribute(ElementName = "gDif")]
        public gDif gDif { get; set; }

        /// <summary>
        /// Devolução de tributos da CBS
        /// </summary>
        [XmlElementAttribute(ElementName = "gDevTrib")]
        public gDevTrib gDevTrib { get; set; }

        /// <summary>
        /// Redução do tributo da CBS
        /// </summary>
        [XmlElementAttribute(ElementName = "gRed")]
        public gRed gRed { get; set; }

        /// <summary>
        /// Valor do CBS
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCBS { get; set; }
        [XmlElementAttribute(ElementName = "vCBS")]
        public string stringvCBS
        {
            // Written even when zero, as "0.00", unlike the optional subgroups which are left out
            // when null.
            get { return vCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { vCBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Crédito presumido da CBS relativo à ZFM
        /// </summary>
        [XmlElementAttribute(ElementName = "gALCZFMCBS")]
        public gALCZFMCBS gALCZFMCBS { get; set; }
    }
}
