using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 09 of PIS and COFINS: Operação com suspensão da contribuição.
    /// </summary>
    public class OperacaoComSuspensaoDaContribuicao : CSTPISCOFINSSaida, ICSTPISCOFINSNaoTributadoComNaturezaReceita
    {
        public OperacaoComSuspensaoDaContribuicao() : base(9, "Operação com suspensão da contribuição")
        {
        }
    }
}
