/*
 * CSOSN 900, other Simples Nacional taxation.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 900 of ICMS: Outros.
    /// </summary>
    public class CSOSN900 : CSOSN, ITributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional
    {
        /// <summary>
        /// CSTs 51, 53 and 90 all map to this CSOSN, but its own inverse is only CST 90.
        /// </summary>
        public CSOSN900() : base(900, "Outros", Tributacao.Aliquota, 90)
        {
        }
    }
}
