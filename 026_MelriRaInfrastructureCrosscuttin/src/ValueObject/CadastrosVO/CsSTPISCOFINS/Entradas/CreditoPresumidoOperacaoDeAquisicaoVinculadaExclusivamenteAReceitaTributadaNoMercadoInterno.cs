using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 60 of PIS and COFINS: Crédito presumido - operação de aquisição vinculada exclusivamente
    /// a receita tributada no mercado interno.
    /// </summary>
    public class CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno() : base(60, "Crédito presumido - operação de aquisição vinculada exclusivamente a receita tributada no mercado interno")
        {
        }
    }
}
