/*
 * CST 00, ICMS taxed in full at the rate.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 00 of ICMS: Tributada integralmente.
    /// </summary>
    public class CST00 : CSTICMS, ITributado
    {
        /// <summary>
        /// Its inverse situation is CSOSN 102, whose inverse is CST 0 again.
        /// </summary>
        public CST00() : base(0, "Tributada integralmente", Tributacao.Aliquota, 102)
        {
        }
    }
}
