/*
 * CST 90, other taxation, taxed by rate.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 90 of ICMS: Outras.
    /// </summary>
    public class CST90 : CSTICMS, ITributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento
    {
        /// <summary>
        /// Its inverse is CSOSN 900, which CSTs 51 and 53 share and which maps back only to 90.
        /// </summary>
        public CST90() : base(90, "Outras", Tributacao.Aliquota, 900)
        {
        }
    }
}
