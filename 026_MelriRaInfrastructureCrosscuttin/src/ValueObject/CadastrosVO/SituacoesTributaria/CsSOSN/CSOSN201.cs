using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 201 of ICMS: Tributada pelo Simples Nacional com permissão de crédito e com cobrança
    /// do ICMS por substituição tributária.
    /// </summary>
    public class CSOSN201 : CSOSN, ISubstituicaoTributariaSimplesNacional
    {
        public CSOSN201() : base(201, "Tributada pelo Simples Nacional com permissão de crédito e com cobrança do ICMS por substituição tributária", Tributacao.SubstituicaoTributaria, 10)
        {
        }
    }
}
