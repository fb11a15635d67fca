using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 63 of PIS and COFINS: Crédito presumido - operação de aquisição vinculada a receitas
    /// tributadas e não tributadas no mercado interno.
    /// </summary>
    public class CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno() : base(63, "Crédito presumido - operação de aquisição vinculada a receitas tributadas e não tributadas no mercado interno")
        {
        }
    }
}
