/*
 * Writes an IPINT element holding only CST, formatted to at least two digits. 3 becomes 03, 53
 * stays 53, and parsing 03 gives 3 back.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01
{
    public class IPINT
    {
        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get { return CST.ToString("00"); }
            set { CST = int.Parse(value); }
        }
    }
}
