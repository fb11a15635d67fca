using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 70 of PIS and COFINS: Operação de aquisição sem direito a crédito.
    /// </summary>
    public class OperacaoDeAquisicaoSemDireitoACredito : CSTPISCOFINSEntrada, ICSTPISCOFINSNaoTributado
    {
        public OperacaoDeAquisicaoSemDireitoACredito() : base(70, "Operação de aquisição sem direito a crédito")
        {
        }
    }
}
