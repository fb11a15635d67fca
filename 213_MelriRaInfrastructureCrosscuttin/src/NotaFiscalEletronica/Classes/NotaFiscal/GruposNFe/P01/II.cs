/*
 * Maps the II group. vBC, vDespAdu, vII and vIOF are each kept as decimals and written with two
 * decimals in invariant culture. None of the getters return null, so all four elements always
 * appear, with zero as 0.00. The setters parse with AllowDecimalPoint only, so a sign, spaces or
 * thousands separators make them throw.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.P01
{
    public class II
    {
        [System.Xml.Serialization.XmlIgnore]
        public decimal vBC { get; set; }

        /// <summary>
        /// For example, 1234.5 is written as 1234.50, with a dot even when the current culture uses
        /// a comma.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            get { return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vDespAdu { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vDespAdu")]
        public string stringVDespAdu
        {
            get { return vDespAdu.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vDespAdu = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vII { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vII")]
        public string stringVII
        {
            get { return vII.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vII = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vIOF { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vIOF")]
        public string stringVIOF
        {
            get { return vIOF.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
            set { vIOF = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
        }
    }
}
