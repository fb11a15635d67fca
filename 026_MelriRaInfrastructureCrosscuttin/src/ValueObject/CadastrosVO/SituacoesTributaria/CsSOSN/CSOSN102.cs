using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 102 of ICMS: Tributada pelo Simples Nacional sem permissão de crédito.
    /// </summary>
    public class CSOSN102 : CSOSN, INaoTributado
    {
        public CSOSN102() : base(102, "Tributada pelo Simples Nacional sem permissão de crédito", Tributacao.Aliquota, 0)
        {
        }
    }
}
