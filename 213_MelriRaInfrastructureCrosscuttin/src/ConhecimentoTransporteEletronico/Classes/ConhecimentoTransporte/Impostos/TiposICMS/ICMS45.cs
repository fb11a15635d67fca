/*
 * Represents the CST 40, 41 or 51 groups. These serialize only the CST chosen through ComCST and
 * report zero for every Dacte amount.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public class ICMS45 : ICMSBasico
    {
        public static ICMS45 Criar()
        {
            return new ICMS45();
        }

        public ICMS45 ComCST(string cst)
        {
            CST = HelperString.LimparEspacos(cst);
            return this;
        }

        [XmlIgnore]
        public override string DescricaoCSTDacte
        {
            get
            {
                // CST starts null in this class, so ComCST must run before this getter. Any CST
                // other than "40" or "41", e.g. "50", gets the "51" description.
                if (CST.Equals("40")) return "40 - ICMS isenção";
                if (CST.Equals("41")) return "41 - ICMS não tributada";
                return "51 - ICMS diferido";
            }
        }

        [XmlIgnore]
        public override decimal ValorBaseCalculoDacte => 0;

        [XmlIgnore]
        public override decimal AliquotaIcmsDacte => 0;

        [XmlIgnore]
        public override decimal ValorIcmsDacte => 0;

        [XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte => 0;
    }
}
