/*
 * Holds an IBS presumed credit's percentage, value and suspensive-condition value. Each decimal
 * reaches the XML only through a string property that writes two decimals with a point separator
 * and parses the same form back.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gIBSCredPres
    {
        /// <summary>
        /// Percentual do Crédito presumido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal pCredPres { get; set; }
        [XmlElementAttribute(ElementName = "pCredPres")]
        public string stringpCredPres
        {
            // Extra precision is rounded away when written, so 2.718 becomes "2.72" and a
            // read-back value can differ from the one set.
            get { return pCredPres.ToString("F2", CultureInfo.InvariantCulture); }
            set { pCredPres = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do Crédito Presumido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCredPres { get; set; }
        [XmlElementAttribute(ElementName = "vCredPres")]
        public string stringvCredPres
        {
            get { return vCredPres.ToString("F2", CultureInfo.InvariantCulture); }
            set { vCredPres = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do Crédito Presumido efetivo em condição suspensiva
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCredPresCondSus { get; set; }
        [XmlElementAttribute(ElementName = "vCredPresCondSus")]
        public string stringvCredPresCondSus
        {
            // Only a positive value is written; zero or below returns null, so vCredPresCondSus is
            // left out of the XML. Reading XML without that element leaves the property at 0.
            get { return this.vCredPresCondSus > 0 ? vCredPresCondSus.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vCredPresCondSus = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
