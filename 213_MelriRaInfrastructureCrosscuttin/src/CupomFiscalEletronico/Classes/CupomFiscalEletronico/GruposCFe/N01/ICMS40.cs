/*
 * ICMS subgroup for SetarICMS codes 2, 15, 40, 41, 53, 60 and 61. It carries only the origin and a
 * two-digit CST, e.g. 2 written as "02".
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01
{
    public class ICMS40
    {
        public ICMS40()
        {
            Orig = 0;
            // 40 is only a default: SetarICMS replaces CST, while Orig keeps 0.
            CST = 40;
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Orig")]
        public int Orig { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
        public string stringCST
        {
            get
            {
                return CST.ToString("00");
            }
            set
            {
                CST = int.Parse(value);
            }
        }
    }
}
