using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 08 of PIS and COFINS: Operação sem incidência da contribuição.
    /// </summary>
    public class OperacaoSemIncidenciaDaContribuicao : CSTPISCOFINSSaida, ICSTPISCOFINSNaoTributadoComNaturezaReceita
    {
        public OperacaoSemIncidenciaDaContribuicao() : base(8, "Operação sem incidência da contribuição")
        {
        }
    }
}
