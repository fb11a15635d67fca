using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 51 of PIS and COFINS: Operação com direito a crédito - vinculada exclusivamente a
    /// receita não tributada no mercado interno.
    /// </summary>
    public class OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno() : base(51, "Operação com direito a crédito - vinculada exclusivamente a receita não tributada no mercado interno")
        {
        }
    }
}
