/*
 * Fixes CST to "00" in its constructor and inherits vBC, pICMS and vICMS from ICMSBasicoTributado,
 * reporting no base reduction in the Dacte members.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public class ICMS00 : ICMSBasicoTributado
    {
        public ICMS00()
        {
            CST = "00";
        }

        public static ICMS00 Criar()
        {
            return new ICMS00();
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string DescricaoCSTDacte => "00 - Tributação normal ICMS";

        [System.Xml.Serialization.XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte => 0;
    }
}
