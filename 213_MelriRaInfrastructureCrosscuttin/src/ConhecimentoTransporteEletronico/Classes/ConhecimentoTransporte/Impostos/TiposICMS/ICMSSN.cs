/*
 * Builds the Simples Nacional ICMS marker. Its constructor sets CST "90" and IndSN 1, so the XML
 * carries just CST and indSN, and every Dacte amount reports zero.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS
{
    public class ICMSSN : ICMSBasico
    {
        public ICMSSN()
        {
            CST = "90";
            // Written as the integer indSN element. It is set here so instances from Criar already
            // hold 1, though the public setter can change it.
            IndSN = 1;
        }

        [XmlElement(ElementName = "indSN")]
        public int IndSN { get; set; }

        public static ICMSSN Criar()
        {
            return new ICMSSN();
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string DescricaoCSTDacte => "90 - ICMS Simples Nacional";

        [System.Xml.Serialization.XmlIgnore]
        public override decimal ValorBaseCalculoDacte => 0;

        [System.Xml.Serialization.XmlIgnore]
        public override decimal AliquotaIcmsDacte => 0;

        [System.Xml.Serialization.XmlIgnore]
        public override decimal ValorIcmsDacte => 0;

        [System.Xml.Serialization.XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte => 0;
    }
}
