/*
 * ICMS variant that sets CST to "90" and indSN to 1 on construction, and whose Dacte overrides all
 * report zero amounts and rates.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS
{
    public class ICMSSN : ICMSBasico
    {
        public ICMSSN()
        {
            CST = "90";
            // Serialized as indSN, and it stays 1 unless a caller or XML input assigns another
            // value.
            IndSN = 1;
        }

        [XmlElement(ElementName = "indSN")]
        public int IndSN { get; set; }

        public static ICMSSN Criar()
        {
            return new ICMSSN();
        }

        [XmlIgnore] public override string DescricaoCSTDacte => "90 - ICMS Simples Nacional";

        [XmlIgnore] public override decimal ValorBaseCalculoDacte => 0;

        [XmlIgnore] public override decimal AliquotaIcmsDacte => 0;

        [XmlIgnore] public override decimal ValorIcmsDacte => 0;

        [XmlIgnore] public override decimal PercentualReducaoBaseCalculoDacte => 0;
    }
}
