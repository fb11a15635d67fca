/*
 * PIS subgroup for CST 49 that carries only the code; PadLeft writes 49 unchanged and would write
 * 4 as "04".
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01
{
    public class PISSN
    {
        public PISSN()
        {
            CST = 49;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CST { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "CST")]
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
