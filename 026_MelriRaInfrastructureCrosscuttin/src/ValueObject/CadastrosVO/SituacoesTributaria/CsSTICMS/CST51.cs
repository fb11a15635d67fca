/*
 * CST 51, deferral, taxed by rate.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 51 of ICMS: Diferimento.
    /// </summary>
    public class CST51 : CSTICMS, ITributadoComDiferimentoEReducaoBaseCalculo
    {
        /// <summary>
        /// Its inverse is CSOSN 900, whose inverse is CST 90, so 51 comes back as 90.
        /// </summary>
        public CST51() : base(51, "Diferimento", Tributacao.Aliquota, 900)
        {
        }
    }
}
