using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 07 of PIS and COFINS: Operação isenta da contribuição.
    /// </summary>
    public class OperacaoIsentaDaContribuicao : CSTPISCOFINSSaida, ICSTPISCOFINSNaoTributadoComNaturezaReceita
    {
        public OperacaoIsentaDaContribuicao() : base(7, "Operação isenta da contribuição")
        {
        }
    }
}
