/*
 * Carries the deferred part of single-phase IBS and CBS: a percentage and an amount for each tax.
 * Every decimal is hidden from the serializer and written through a string twin using F2 and
 * invariant culture. It is read back by Decimal.Parse, which allows only a decimal point.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gMonoDif
    {
        /// <summary>
        /// Percentual do IBS diferido        
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal pDifIBS { get; set; }
        [XmlElementAttribute(ElementName = "pDifIBS")]
        public string stringpDifIBS
        {
            // Percentages get two places like the amounts, so 33.3333 is written as "33.33".
            get { return pDifIBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { pDifIBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do IBS diferido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vIBSMonoDif { get; set; }
        [XmlElementAttribute(ElementName = "vIBSMonoDif")]
        public string stringvIBSMonoDif
        {
            get { return vIBSMonoDif.ToString("F2", CultureInfo.InvariantCulture); }
            // A value with a sign, spaces or thousands separators throws FormatException here. A
            // missing element leaves the decimal at 0, since the setter is never called.
            set { vIBSMonoDif = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Percentual do CBS diferido        
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal pDifCBS { get; set; }
        [XmlElementAttribute(ElementName = "pDifCBS")]
        public string stringpDifCBS
        {
            get { return pDifCBS.ToString("F2", CultureInfo.InvariantCulture); }
            // Same format as the IBS percentage; nothing in the class links the CBS pair to the
            // IBS pair.
            set { pDifCBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do CBS diferido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCBSMonoDif { get; set; }
        [XmlElementAttribute(ElementName = "vCBSMonoDif")]
        public string stringvCBSMonoDif
        {
            get { return vCBSMonoDif.ToString("F2", CultureInfo.InvariantCulture); }
            set { vCBSMonoDif = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
