using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 73 of PIS and COFINS: Operação de aquisição a alíquota zero.
    /// </summary>
    public class OperacaoDeAquisicaoAliquotaZero : CSTPISCOFINSEntrada, ICSTPISCOFINSNaoTributado
    {
        public OperacaoDeAquisicaoAliquotaZero() : base(73, "Operação de aquisição a alíquota zero")
        {
        }
    }
}
