using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 50 of PIS and COFINS: Operação com direito a crédito - vinculada exclusivamente a
    /// receita tributada no mercado interno.
    /// </summary>
    public class OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno() : base(50, "Operação com direito a crédito - vinculada exclusivamente a receita tributada no mercado interno")
        {
        }
    }
}
