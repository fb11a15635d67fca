/*
 * Represents the normally taxed ICMS case, with CST fixed to "00" by the constructor.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS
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

        [XmlIgnore]
        public override string DescricaoCSTDacte { get { return "00 - Tributação normal ICMS"; } }
        /// <summary>
        /// This case has no base reduction, so the reduction reported through this getter is always
        /// zero.
        /// </summary>
        [XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte { get { return decimal.Zero; } }
    }
}
