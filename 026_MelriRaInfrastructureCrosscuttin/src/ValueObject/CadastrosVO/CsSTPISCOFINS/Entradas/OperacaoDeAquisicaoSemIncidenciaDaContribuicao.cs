using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 74 of PIS and COFINS: Operação de aquisição sem incidência da contribuição.
    /// </summary>
    public class OperacaoDeAquisicaoSemIncidenciaDaContribuicao : CSTPISCOFINSEntrada, ICSTPISCOFINSNaoTributado
    {
        public OperacaoDeAquisicaoSemIncidenciaDaContribuicao() : base(74, "Operação de aquisição sem incidência da contribuição")
        {
        }
    }
}
