using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 203 of ICMS: Isenção do ICMS no Simples Nacional para faixa de receita bruta e com
    /// cobrança do ICMS por substituição tributária.
    /// </summary>
    public class CSOSN203 : CSOSN, ISubstituicaoTributariaSimplesNacional
    {
        public CSOSN203() : base(203, "Isenção do ICMS no Simples Nacional para faixa de receita bruta e com cobrança do ICMS por substituição tributária", Tributacao.SubstituicaoTributaria, 30)
        {
        }
    }
}
