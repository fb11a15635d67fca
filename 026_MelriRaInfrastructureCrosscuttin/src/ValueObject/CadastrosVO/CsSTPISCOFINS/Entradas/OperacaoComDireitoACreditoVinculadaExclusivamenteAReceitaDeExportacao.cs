using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 52 of PIS and COFINS: Operação com direito a crédito - vinculada exclusivamente a
    /// receita de exportação.
    /// </summary>
    public class OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaDeExportacao : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaDeExportacao() : base(52, "Operação com direito a crédito - vinculada exclusivamente a receita de exportação")
        {
        }
    }
}
