/*
 * Carries batch-tracking data for a product. The batch quantity is left out unless it is positive,
 * while the manufacture and expiry dates are always written as yyyy-MM-dd and are parsed back
 * through FormatoDataHora.FormatarData.
 */
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01
{
    public class rastro
    {
        [XmlElement(ElementName = "nLote")]
        public string nLote { get; set; }

        [XmlIgnore]
        public decimal qLote { get; set; }

        [XmlElement(ElementName = "qLote")]
        public string StringQLote
        {
            get
            {
                // Only positive quantities are written, with three decimals: 10.5 becomes
                // "10.500", and 0 or a negative value gives null, so no element is written.
                return qLote > 0
                    ? qLote.ToString("F3", CultureInfo.InvariantCulture)
                    : null;
            }
            set
            {
                qLote = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public System.DateTime dFab { get; set; }

        [XmlElement(ElementName = "dFab")]
        public string stringDFab
        {
            get
            {
                // The date is always emitted, so an unset dFab writes 0001-01-01; dVal below
                // behaves the same.
                return dFab.ToString("yyyy-MM-dd");
            }
            set
            {
                this.dFab = FormatoDataHora.FormatarData(value, '-');
            }
        }

        [XmlIgnore]
        public System.DateTime dVal { get; set; }

        [XmlElement(ElementName = "dVal")]
        public string stringDVal
        {
            get
            {
                return dVal.ToString("yyyy-MM-dd");
            }
            set
            {
                this.dVal = FormatoDataHora.FormatarData(value, '-');
            }
        }

        [XmlElement(ElementName = "cAgreg")]
        public string cAgreg { get; set; }

    }
}
