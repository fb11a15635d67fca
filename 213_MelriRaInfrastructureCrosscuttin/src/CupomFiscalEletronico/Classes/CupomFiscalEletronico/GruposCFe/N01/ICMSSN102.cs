/*
 * ICMS subgroup for SetarICMS codes 102, 300, 400 and 500, holding the origin and a CSOSN written
 * with three digits.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01
{
    public class ICMSSN102
    {
        public ICMSSN102()
        {
            Orig = 0;
            CSOSN = 102;
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Orig")]
        public int Orig { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int CSOSN { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CSOSN")]
        public string stringCSOSN
        {
            get
            {
                // "000" pads short values, so 5 becomes "005" and 102 stays "102".
                return CSOSN.ToString("000");
            }
            set
            {
                CSOSN = int.Parse(value);
            }
        }
    }
}
