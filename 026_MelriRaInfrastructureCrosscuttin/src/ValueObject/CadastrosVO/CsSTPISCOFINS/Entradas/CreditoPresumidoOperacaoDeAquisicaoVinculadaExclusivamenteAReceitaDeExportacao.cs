using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 62 of PIS and COFINS: Crédito presumido - operação de aquisição vinculada exclusivamente
    /// a receita de exportação.
    /// </summary>
    public class CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaDeExportacao : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaDeExportacao() : base(62, "Crédito presumido - operação de aquisição vinculada exclusivamente a receita de exportação")
        {
        }
    }
}
