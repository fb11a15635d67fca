/*
 * Pairs a deferral percentage with the deferred amount. Both decimals are hidden from the
 * serializer and written through string twins fixed at two decimals in invariant culture.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gDif
    {
        /// <summary>
        /// Percentual o IBS diferido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal pDif { get; set; }
        [XmlElementAttribute(ElementName = "pDif")]
        public string stringpDif
        {
            // The percentage is also cut to two places, so 12.3456 is written as "12.35".
            get { return pDif.ToString("F2", CultureInfo.InvariantCulture); }
            set { pDif = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do IBS diferido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vDif { get; set; }
        [XmlElementAttribute(ElementName = "vDif")]
        public string stringvDif
        {
            get { return vDif.ToString("F2", CultureInfo.InvariantCulture); }
            // Parsing rejects a sign or whitespace with FormatException.
            set { vDif = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
