using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 56 of PIS and COFINS: Operação com direito a crédito - vinculada a receitas tributadas e
    /// não tributadas no mercado interno e de exportação.
    /// </summary>
    public class OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao() : base(56, "Operação com direito a crédito - vinculada a receitas tributadas e não tributadas no mercado interno e de exportação")
        {
        }
    }
}
