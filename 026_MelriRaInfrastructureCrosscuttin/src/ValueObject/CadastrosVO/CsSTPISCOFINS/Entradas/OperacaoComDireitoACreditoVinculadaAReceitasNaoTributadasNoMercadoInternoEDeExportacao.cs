using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 55 of PIS and COFINS: Operação com direito a crédito - vinculada a receitas não
    /// tributadas no mercado interno e de exportação.
    /// </summary>
    public class OperacaoComDireitoACreditoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OperacaoComDireitoACreditoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao() : base(55, "Operação com direito a crédito - vinculada a receitas não tributadas no mercado interno e de exportação")
        {
        }
    }
}
