/*
 * Maps the IPI group for XmlSerializer. The IPITrib and IPINT nested elements appear only when
 * assigned, and qSelo is left out unless it is positive.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01
{
    public class IPI
    {
        [System.Xml.Serialization.XmlElement(ElementName = "clEnq")]
        public string clEnq { get; set; }


        [System.Xml.Serialization.XmlElement(ElementName = "CNPJProd")]
        public string CNPJProd { get; set; }


        [System.Xml.Serialization.XmlElement(ElementName = "cSelo")]
        public string cSelo { get; set; }


        [System.Xml.Serialization.XmlIgnore]
        public long qSelo { get; set; }

        /// <summary>
        /// A zero or negative qSelo returns null and omits the element. Positive values are written
        /// in invariant culture. long.Parse throws on non-numeric text.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "qSelo")]
        public string stringQSelo
        {
            get { return this.qSelo > 0 ? qSelo.ToString(System.Globalization.CultureInfo.InvariantCulture) : null; }
            set { qSelo = long.Parse(value); }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "cEnq")]
        public string cEnq { get; set; }

        /// <summary>
        /// If both IPITrib and IPINT are set, both are written. This class does not choose between
        /// them.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "IPITrib")]
        public IPITrib IPITrib { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "IPINT")]
        public IPINT IPINT { get; set; }
    }
}
