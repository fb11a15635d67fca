using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 66 of PIS and COFINS: Crédito presumido - operação de aquisição vinculada a receitas
    /// tributadas e não tributadas no mercado interno e de exportação.
    /// </summary>
    public class CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao() : base(66, "Crédito presumido - operação de aquisição vinculada a receitas tributadas e não tributadas no mercado interno e de exportação")
        {
        }
    }
}
