/*
 * CSOSN 300, immune, marked as not taxed.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 300 of ICMS: Imune.
    /// </summary>
    public class CSOSN300 : CSOSN, INaoTributado
    {
        /// <summary>
        /// Its inverse situation is CST 40, which maps back to CSOSN 300.
        /// </summary>
        public CSOSN300() : base(300, "Imune", Tributacao.Isencao, 40)
        {
        }
    }
}
