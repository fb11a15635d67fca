/*
 * Carries only a CST code. It is written as text padded to two digits, so 7 becomes "07", and
 * parsed back with int.Parse.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01
{
    public class COFINSNT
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
