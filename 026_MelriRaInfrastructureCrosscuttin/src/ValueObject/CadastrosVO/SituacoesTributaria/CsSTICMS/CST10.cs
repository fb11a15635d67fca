using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 10 of ICMS: Tributada e com cobrança do ICMS por substituição tributária.
    /// </summary>
    public class CST10 : CSTICMS, ITributadoComSubstituicaoTributaria
    {
        public CST10() : base(10, "Tributada e com cobrança do ICMS por substituição tributária", Tributacao.SubstituicaoTributaria, 202)
        {
        }
    }
}
