using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 202 of ICMS: Tributada pelo Simples Nacional sem permissão de crédito e com cobrança
    /// do ICMS por substituição tributária.
    /// </summary>
    public class CSOSN202 : CSOSN, ISubstituicaoTributariaSimplesNacional
    {
        public CSOSN202() : base(202, "Tributada pelo Simples Nacional sem permissão de crédito e com cobrança do ICMS por substituição tributária", Tributacao.SubstituicaoTributaria, 10)
        {
        }
    }
}
