using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 61 of PIS and COFINS: Crédito presumido - operação de aquisição vinculada exclusivamente
    /// a receita não tributada no mercado interno.
    /// </summary>
    public class CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno() : base(61, "Crédito presumido - operação de aquisição vinculada exclusivamente a receita não tributada no mercado interno")
        {
        }
    }
}
