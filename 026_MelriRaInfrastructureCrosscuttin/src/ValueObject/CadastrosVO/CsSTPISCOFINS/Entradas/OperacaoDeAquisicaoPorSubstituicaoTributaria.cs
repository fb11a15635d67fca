using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 75 of PIS and COFINS: Operação de aquisição por substituição tributária.
    /// </summary>
    public class OperacaoDeAquisicaoPorSubstituicaoTributaria : CSTPISCOFINSEntrada, ICSTPISCOFINSSubstituicaoTributaria
    {
        public OperacaoDeAquisicaoPorSubstituicaoTributaria() : base(75, "Operação de aquisição por substituição tributária")
        {
        }
    }
}
