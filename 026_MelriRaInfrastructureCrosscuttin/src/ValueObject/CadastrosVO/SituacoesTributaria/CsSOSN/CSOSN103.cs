using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 103 of ICMS: Isenção do ICMS no Simples Nacional para faixa de receita bruta.
    /// </summary>
    public class CSOSN103 : CSOSN, INaoTributado
    {
        public CSOSN103() : base(103, "Isenção do ICMS no Simples Nacional para faixa de receita bruta", Tributacao.Isencao, 40)
        {
        }
    }
}
