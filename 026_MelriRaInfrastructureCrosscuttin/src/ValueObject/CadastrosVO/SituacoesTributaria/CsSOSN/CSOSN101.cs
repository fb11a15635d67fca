using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 101 of ICMS: Tributada pelo Simples Nacional com permissão de crédito.
    /// </summary>
    public class CSOSN101 : CSOSN, ITributadoSimplesNacional
    {
        public CSOSN101() : base(101, "Tributada pelo Simples Nacional com permissão de crédito", Tributacao.Aliquota, 0)
        {
        }
    }
}
