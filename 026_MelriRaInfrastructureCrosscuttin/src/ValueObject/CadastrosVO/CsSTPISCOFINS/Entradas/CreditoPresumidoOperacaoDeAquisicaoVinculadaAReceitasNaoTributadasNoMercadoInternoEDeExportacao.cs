using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 65 of PIS and COFINS: Crédito presumido - operação de aquisição vinculada a receitas não
    /// tributadas no mercado interno e de exportação.
    /// </summary>
    public class CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao() : base(65, "Crédito presumido - operação de aquisição vinculada a receitas não tributadas no mercado interno e de exportação")
        {
        }
    }
}
