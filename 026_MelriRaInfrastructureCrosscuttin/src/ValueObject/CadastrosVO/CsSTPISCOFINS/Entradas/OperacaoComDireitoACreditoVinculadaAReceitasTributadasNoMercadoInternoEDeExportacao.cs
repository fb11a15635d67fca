using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 54 of PIS and COFINS: Operação com direito a crédito - vinculada a receitas tributadas
    /// no mercado interno e de exportação.
    /// </summary>
    public class OperacaoComDireitoACreditoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OperacaoComDireitoACreditoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao() : base(54, "Operação com direito a crédito - vinculada a receitas tributadas no mercado interno e de exportação")
        {
        }
    }
}
