/*
 * Carries only a CST code, written padded to at least two digits, so 4 becomes "04", and read back
 * with int.Parse.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01
{
    public class COFINSSN
    {
        [XmlIgnore]
        public int CST { get; set; }
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                return CST.ToString().PadLeft(2, '0');
            }
            set
            {
                CST = int.Parse(value);
            }
        }
    }
}
