using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 60 of ICMS: ICMS cobrado anteriormente por substituição tributária.
    /// </summary>
    public class CST60 : CSTICMS, IICMSCobradoAnteriormentePorSubstituicaoTributaria
    {
        public CST60() : base(60, "ICMS cobrado anteriormente por substituição tributária", Tributacao.SubstituicaoTributaria, 500)
        {
        }
    }
}
