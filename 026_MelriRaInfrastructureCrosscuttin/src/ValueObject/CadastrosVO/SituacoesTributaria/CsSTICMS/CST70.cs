using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 70 of ICMS: Com redução de base de cálculo e cobrança do ICMS por substituição
    /// tributária.
    /// </summary>
    public class CST70 : CSTICMS, ITributadoComReducaoBaseCalculoESubstituicaoTributaria
    {
        public CST70() : base(70, "Com redução de base de cálculo e cobrança do ICMS por substituição tributária", Tributacao.SubstituicaoTributaria, 202)
        {
        }
    }
}
