using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 64 of PIS and COFINS: Crédito presumido - operação de aquisição vinculada a receitas
    /// tributadas no mercado interno e de exportação.
    /// </summary>
    public class CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao() : base(64, "Crédito presumido - operação de aquisição vinculada a receitas tributadas no mercado interno e de exportação")
        {
        }
    }
}
