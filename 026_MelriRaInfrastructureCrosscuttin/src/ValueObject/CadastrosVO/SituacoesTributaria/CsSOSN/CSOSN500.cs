using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 500 of ICMS: ICMS cobrado anteriormente por substituição tributária (substituído) ou
    /// por antecipação.
    /// </summary>
    public class CSOSN500 : CSOSN, IICMSCobradoAnteriormentePorSubstituicaoTributaria
    {
        public CSOSN500() : base(500, "ICMS cobrado anteriormente por substituição tributária (substituído) ou por antecipação", Tributacao.SubstituicaoTributaria, 60)
        {
        }
    }
}
