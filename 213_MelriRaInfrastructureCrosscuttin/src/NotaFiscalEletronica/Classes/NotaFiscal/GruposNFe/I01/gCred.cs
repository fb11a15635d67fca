/*
 * Describes a presumed-credit group whose percentage and value are kept as decimals and are always
 * serialized, with four and two invariant decimals respectively.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01
{
    public class gCred
    {
        [XmlElement(ElementName = "cCredPresumido")]
        public string cCredPresumido { get; set; }

        [XmlIgnore]
        public decimal pCredPresumido { get; set; }

        [XmlElement(ElementName = "pCredPresumido")]
        public string StringPCredPresumido
        {
            get
            {
                // Nothing checks for zero, so an unset percentage emits "0.0000", and 12.5 becomes
                // "12.5000".
                return this.pCredPresumido.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                // AllowDecimalPoint only is used, so "-1.5" throws FormatException and a null
                // value throws ArgumentNullException.
                this.pCredPresumido = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vCredPresumido { get; set; }

        [XmlElement(ElementName = "vCredPresumido")]
        public string StringVCredPresumido
        {
            get
            {
                // The value is written unconditionally with two places, so 100 becomes "100.00".
                return this.vCredPresumido.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                this.vCredPresumido = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
