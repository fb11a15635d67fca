using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 53 of PIS and COFINS: Operação com direito a crédito - vinculada a receitas tributadas e
    /// não tributadas no mercado interno.
    /// </summary>
    public class OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno() : base(53, "Operação com direito a crédito - vinculada a receitas tributadas e não tributadas no mercado interno")
        {
        }
    }
}
