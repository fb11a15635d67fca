/*
 * CST 41, not taxed, of type NaoTributada.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 41 of ICMS: Não tributada.
    /// </summary>
    public class CST41 : CSTICMS, INaoTributado
    {
        /// <summary>
        /// Its inverse is CSOSN 400, which maps back to 41 and closes the round trip.
        /// </summary>
        public CST41() : base(41, "Não tributada", Tributacao.NaoTributada, 400)
        {
        }
    }
}
