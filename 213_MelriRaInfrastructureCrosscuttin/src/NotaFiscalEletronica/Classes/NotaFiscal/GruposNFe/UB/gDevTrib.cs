/*
 * Wraps a single returned-tax amount, serialized as vDevTrib with two decimals and a point
 * separator; for example, 10m becomes "10.00".
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gDevTrib
    {
        /// <summary>
        /// Valor do tributo devolvido
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vDevTrib { get; set; }
        [XmlElementAttribute(ElementName = "vDevTrib")]
        public string stringvDevTrib
        {
            get { return vDevTrib.ToString("F2", CultureInfo.InvariantCulture); }
            // Only digits and one decimal point parse; "-1.00" or "1,00" throws FormatException.
            set { vDevTrib = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
