using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 71 of PIS and COFINS: Operação de aquisição com isenção.
    /// </summary>
    public class OperacaoDeAquisicaoComIsencao : CSTPISCOFINSEntrada, ICSTPISCOFINSNaoTributado
    {
        public OperacaoDeAquisicaoComIsencao() : base(71, "Operação de aquisição com isenção")
        {
        }
    }
}
