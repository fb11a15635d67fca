using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 72 of PIS and COFINS: Operação de aquisição com suspensão.
    /// </summary>
    public class OperacaoDeAquisicaoComSuspensao : CSTPISCOFINSEntrada, ICSTPISCOFINSNaoTributado
    {
        public OperacaoDeAquisicaoComSuspensao() : base(72, "Operação de aquisição com suspensão")
        {
        }
    }
}
