/*
 * CST 40, exempt, marked as not taxed.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 40 of ICMS: Isenta.
    /// </summary>
    public class CST40 : CSTICMS, INaoTributado
    {
        /// <summary>
        /// Its inverse is CSOSN 300. CSOSN 103 also maps to 40, but 40 returns as 300.
        /// </summary>
        public CST40() : base(40, "Isenta", Tributacao.Isencao, 300)
        {
        }
    }
}
