/*
 * CST 50, suspension, treated as NaoTributada.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 50 of ICMS: Suspensão.
    /// </summary>
    public class CST50 : CSTICMS, INaoTributado
    {
        /// <summary>
        /// Its inverse is CSOSN 400, whose inverse is CST 41, so 50 comes back as 41.
        /// </summary>
        public CST50() : base(50, "Suspensão", Tributacao.NaoTributada, 400)
        {
        }
    }
}
