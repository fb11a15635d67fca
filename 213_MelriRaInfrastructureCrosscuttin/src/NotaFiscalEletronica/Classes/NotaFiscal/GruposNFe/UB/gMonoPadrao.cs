/*
 * Describes standard-rate single-phase IBS/CBS: a taxable quantity, an ad rem rate per tax, and
 * the resulting IBS and CBS amounts. Each decimal is ignored by the serializer and exposed through
 * a string twin in invariant culture, so the separator is always a point. The quantity is written
 * with four decimals; the rates and amounts use two.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gMonoPadrao
    {
        /// <summary>
        /// Quantidade tributável do IBS/CBS monofásico com alíquota ad rem
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal qBCMono { get; set; }
        [XmlElementAttribute(ElementName = "qBCMono")]
        public string stringqBCMono
        {
            // F4 keeps four places: 1.5m is written as "1.5000" and 2.123456 as "2.1235".
            get { return qBCMono.ToString("F4", CultureInfo.InvariantCulture); }
            set { qBCMono = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Alíquota ad rem do IBS    
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal adRemIBS { get; set; }
        [XmlElementAttribute(ElementName = "adRemIBS")]
        public string stringadRemIBS
        {
            // Rates are rounded to two places, so an ad rem rate of 0.1234 is written as "0.12".
            get { return adRemIBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { adRemIBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Alíquota ad rem do CBS        
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal adRemCBS { get; set; }
        [XmlElementAttribute(ElementName = "adRemCBS")]
        public string stringadRemCBS
        {
            get { return adRemCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { adRemCBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do IBS Monofásico
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vIBSMono { get; set; }
        [XmlElementAttribute(ElementName = "vIBSMono")]
        public string stringvIBSMono
        {
            // The class does no arithmetic: vIBSMono is stored as given, not derived from qBCMono
            // and adRemIBS.
            get { return vIBSMono.ToString("F2", CultureInfo.InvariantCulture); }
            set { vIBSMono = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do CBS Monofásico
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCBSMono { get; set; }
        [XmlElementAttribute(ElementName = "vCBSMono")]
        public string stringvCBSMono
        {
            get { return vCBSMono.ToString("F2", CultureInfo.InvariantCulture); }
            // Parsing accepts digits and one point only; a sign or whitespace throws
            // FormatException.
            set { vCBSMono = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
